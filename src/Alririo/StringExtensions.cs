using System.Text.RegularExpressions;

namespace Alririo
{
	public static class AlririoString_Extensions
	{
		/// <summary>
		/// Every line break (CR LF, CR or LF) as LF.
		/// </summary>
		public static string NormalizeLineBreaks(this string self) => Regex.Replace(self, "\r\n?", "\n");
	}
}
