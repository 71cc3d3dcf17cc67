/*
 * Carries a person's settlement periods and covered daily allowances for one incident type, with
 * Type serialized by Json.NET as its enum name rather than a number.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.KLE;
using Mibelio.Data.Stories;

namespace Mibelio.Views.CS
{
	public class SettlementsForSalaires
	{
		public readonly int PartoutNr;
		[JsonConverter(typeof(StringEnumConverter))] public readonly IncidentType Type;
		public readonly IEnumerable<Indemnities> Settlements;
		/// <summary>
		/// Unlike the other fields, this one is not readonly.
		/// </summary>
		public IEnumerable<CoveredDailyAllowanceStory> DailyCoverages;

		public SettlementsForSalaires(int partoutNr, IncidentType type, IEnumerable<Indemnities> settlements, IEnumerable<CoveredDailyAllowanceStory> dailyCoverages)
		{
			PartoutNr = partoutNr;
			Type = type;
			Settlements = settlements;
			DailyCoverages = dailyCoverages;
		}
	}
}
