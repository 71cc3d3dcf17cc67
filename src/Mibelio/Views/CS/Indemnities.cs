/*
 * Holds one year and month of indemnifications and their corrections; the sequences are replaced
 * only through With, which yields a copy or the same instance.
 */
using System.Collections.Generic;
using Mibelio.Data.Stories;

namespace Mibelio.Views.CS
{
	public class Indemnities
	{
		public readonly int Year;
		public readonly int Month;
		public readonly IEnumerable<Indemnification> Indemnity;
		public readonly IEnumerable<IndemnificationCorrection> CorrectionIndemnity;

		/// <summary>
		/// Starts with two empty lists, so consumers can enumerate a fresh period without null
		/// checks.
		/// </summary>
		public Indemnities(int year, int month)
		{
			Year = year;
			Month = month;
			Indemnity = new List<Indemnification>();
			CorrectionIndemnity = new List<IndemnificationCorrection>();

		}

		public Indemnities(int year, int month, IEnumerable<Indemnification> indemnity, IEnumerable<IndemnificationCorrection> correctionIndemnity)
		{
			Year = year;
			Month = month;
			Indemnity = indemnity;
			CorrectionIndemnity = correctionIndemnity;

		}

		/// <summary>
		/// A null argument keeps the current sequence; if both results are the very same references
		/// as now, no copy is made, so With() with no arguments returns this.
		/// </summary>
		public Indemnities With(IEnumerable<Indemnification> indemnity = null, IEnumerable<IndemnificationCorrection> correctionIndemnity = null)
		{
			
			var newIndemnity = indemnity ?? Indemnity;
			var newCorrectionIndemnity = correctionIndemnity ?? CorrectionIndemnity;

			if (ReferenceEquals(Indemnity, newIndemnity) && ReferenceEquals(CorrectionIndemnity, newCorrectionIndemnity))
				return this;
			
			return new Indemnities(Year,Month,newIndemnity,newCorrectionIndemnity);
		}
	}
}
