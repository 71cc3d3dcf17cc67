/*
 * Bundles a company description with its file path and file name, the RefCresus string and its
 * array of institutions.
 */
using Mibelio.Data.CS;

namespace Mibelio.Domains.Salaires
{
    public class CompanySummary
    {
        public string RefCresus { get; set; }

        public string FilePath { get; set; }

        public string FileName { get; set; }

        public Institution[] Institutions { get; set; }

        public CompanyDescription CompanyDescription { get; set; }
    }
}
