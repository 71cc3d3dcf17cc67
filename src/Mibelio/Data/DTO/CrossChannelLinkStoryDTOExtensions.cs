/*
 * Builds a cross-channel link story from its DTO under a newly generated Guid, copying the
 * credentials and converting the nested link.
 */
using Kle.Xsd.V1;
using Mibelio.Data.Stories;
using System;
using Mibelio.Base;

namespace Mibelio.Data.DTO
{
	public static class CrossChannelLinkStoryDTOExtensions
	{
		public static CrossChannelLinkStory FromDTO(this CrossChannelLinkType self) => new CrossChannelLinkStory(Guid.NewGuid(), self.StoryID, self.Creation)
		{
			Credentials = self.Credentials,
			Link = self.Link.FromDTO()
		};

		/// <summary>
		/// The DTO's Item holds either a URL or a web service URI, and ItemElementName tells which.
		/// The other property stays default, so a Url choice leaves WebService null.
		/// </summary>
		private static Link FromDTO(this LinkType self) => new Link
		{
			Url = self.ItemElementName == ItemChoiceType6.Url ? self.Item : default,
			WebService = self.ItemElementName == ItemChoiceType6.WebServiceUri ? self.Item : default,
			ExpiryDate = self.ExpiryDate,
		};
	}
}
