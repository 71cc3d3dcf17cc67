/*
 * Request body naming a company case and a set of story ids.
 */
using System;
using System.Collections.Generic;

namespace Mibelio.Api
{
	public class StoryIdsParameters
	{
		public Guid CompanyCaseID { get; set; }
		public IEnumerable<Guid> StoryIds { get; set; }
	}
}
