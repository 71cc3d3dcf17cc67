/*
 * Groups a company's description with one Person and its institutions. The constructor only stores
 * the given references and does not check for null.
 */
using Mibelio.Data.CS;
using System.Collections.Generic;

namespace Mibelio.Views.Lanralin
{
    public class CompanySummary
    {
        
        public CompanyDescription CompanyDescription;
        public Person Staff;
        public IEnumerable<Institution> Institutions;

        public CompanySummary(
                CompanyDescription companyDescription,
                Person staff,
                IEnumerable<Institution> institutions
            )
        {
            this.CompanyDescription = companyDescription;
            Staff = staff;
            Institutions = institutions;
        }
    }

}
