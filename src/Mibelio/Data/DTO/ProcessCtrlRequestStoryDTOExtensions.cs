/*
 * Maps a process-control request story to its DTO in three parts: the incident-closed status, the
 * identity changes and any comments. Each part is built by its own helper. The closed status is a
 * choice between a plain marker and a cancel value. The identity changes hold old and new
 * identifiers for the company and for the institution, and either of these may be absent.
 */
using Kle.Xsd.V1;
using Mibelio.Base;
using Mibelio.Data.Stories;
using System.Linq;

namespace Mibelio.Data.DTO
{
    public static class ProcessCtrlRequestStoryDTOExtensions
    {
        public static ProcessCtrlRequestType ToDTO(this ProcessCtrlRequestStory self)
        {

            return new ProcessCtrlRequestType
            {
                Creation = self.Creation,
                StoryID = self.StoryID.ToString(),

                IncidentForCompanyClosed = self.IncidentForCompanyClosed.ToDTO(),
                ChangeIdentities = self.ChangeIdentities.ToDTO(),
                Comment = self.Comments?.Select(n => n.ToDTO()).ToArray()
            };
        }

        private static IncidentForCompanyClosedType ToDTO(this IncidentForCompanyClosed self)
        {
            // Normal closing has no payload and is marked by an EmptyType, and Cancel carries the
            // story's cancel value. Any other choice makes the whole closed-status part null.
            switch (self.IncidentForCompanyClosedType)
            {
                case IncidentForCompanyClosedChoice.Normal:
                    return new IncidentForCompanyClosedType
                    {
                        Item = new EmptyType()
                    };
                case IncidentForCompanyClosedChoice.Cancel:
                    return new IncidentForCompanyClosedType
                    {
                        Item = self.Cancel
                    };
                default:
                    return null;
            }
        }

        private static ChangeIdentitiesType ToDTO(this ChangeIdentity self)
        {
            // Company and institution changes are each optional, while ValidAsOf is set on the
            // change as a whole.
            var dto = new ChangeIdentitiesType
            {
                Company = self.Company?.ToDTO(),
                Institution = self.Institution?.ToDTO()
            };
            dto.ValidAsOf = self.ValidAsOf;

            return dto;
        }

        private static CompanyIdentitiesType ToDTO(this CompanyIdentities self)
        {
            // A UID that is null, empty or whitespace becomes an EmptyType marking it unknown;
            // otherwise the string is used as is. For example, " " yields EmptyType, while a
            // non-blank UID passes through. The cast to object gives both branches of the
            // conditional a common type. Delegate UIDs are copied without that check.
            return new CompanyIdentitiesType
            {
                New = new CompanyUIDType
                {
                    UIDBFS = new UIDBFSUnknownType
                    {
                        Item = string.IsNullOrWhiteSpace(self.NewUID_BFS) ? (object)new EmptyType() : self.NewUID_BFS
                    },
                    DelegateUIDBFS = self.NewDelegateUID_BFS
                },
                Old = new CompanyUIDType
                {
                    UIDBFS = new UIDBFSUnknownType
                    {
                        Item = string.IsNullOrWhiteSpace(self.OldUID_BFS) ? (object)new EmptyType() : self.OldUID_BFS
                    },
                    DelegateUIDBFS = self.OldDelegateUID_BFS
                }
            };
        }

        private static InstitutionIdentitiesType ToDTO(this InstitutionIdentities self)
        {
            // Institution identities are copied straight across: the new and the old contract and
            // customer identities each go to their own side.
            return new InstitutionIdentitiesType
            {
                New = new InstitutionChangeType
                {
                    ContractIdentity = self.NewContractIdentity,
                    CustomerIdentity = self.NewCustomerIdentity
                },
                Old = new InstitutionChangeType
                {
                    ContractIdentity = self.OldContractIdentity,
                    CustomerIdentity = self.OldCustomerIdentity
                },
            };
        }
    }
}
