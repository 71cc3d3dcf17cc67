/*
 * Carries a process-control request made of three parts: closing the incident for the company, a
 * change of company and institution identities as of a date, and a list of Notification comments.
 * The part classes are plain holders filled by their constructors. ToDTO delegates the mapping to
 * ProcessCtrlRequestType to ProcessCtrlRequestStoryDTOExtensions.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class ProcessCtrlRequestStory : SentStory
    {
        public IncidentForCompanyClosed IncidentForCompanyClosed;
        public ChangeIdentity ChangeIdentities;
        public IEnumerable<Notification> Comments;

        public ProcessCtrlRequestStory(Guid storyId, DateTime creation,
            IncidentForCompanyClosed incidentForCompanyClosed, ChangeIdentity changeIdentities, IEnumerable<Notification> comments) : base(storyId,
            creation, StoryType.ProcessCtrl)
        {
            this.IncidentForCompanyClosed = incidentForCompanyClosed;
            this.ChangeIdentities = changeIdentities;
            this.Comments = comments;
        }

        public Kle.Xsd.V1.ProcessCtrlRequestType ToDTO() => ProcessCtrlRequestStoryDTOExtensions.ToDTO(this);
    }

    /// <summary>
    /// Holds the chosen closing variant together with the Cancel text.
    /// </summary>
    public class IncidentForCompanyClosed
    {
        public IncidentForCompanyClosedChoice IncidentForCompanyClosedType;
        public string Cancel;

        public IncidentForCompanyClosed(IncidentForCompanyClosedChoice incidentForCompanyClosedType, string cancel)
        {
            this.IncidentForCompanyClosedType = incidentForCompanyClosedType;
            this.Cancel = cancel;
        }
    }

    /// <summary>
    /// Groups the company and institution identity changes under one ValidAsOf date.
    /// </summary>
    public class ChangeIdentity
    {
        public DateTime ValidAsOf;
        public CompanyIdentities Company;
        public InstitutionIdentities Institution;

        public ChangeIdentity(DateTime validAsOf, CompanyIdentities company, InstitutionIdentities institution)
        {
            this.ValidAsOf = validAsOf;
            this.Company = company;
            this.Institution = institution;
        }
    }

    /// <summary>
    /// Each old value has a new counterpart: UID_BFS and delegate UID_BFS, before and after the
    /// change.
    /// </summary>
    public class CompanyIdentities
    {
        public string OldUID_BFS;
        public string OldDelegateUID_BFS;
        public string NewUID_BFS;
        public string NewDelegateUID_BFS;

        public CompanyIdentities(string oldUID_BFS, string oldDelegateUID_BFS, string newUID_BFS, string newDelegateUID_BFS)
        {
            this.OldUID_BFS = oldUID_BFS;
            this.OldDelegateUID_BFS = oldDelegateUID_BFS;
            this.NewUID_BFS = newUID_BFS;
            this.NewDelegateUID_BFS = newDelegateUID_BFS;
        }
    }

    /// <summary>
    /// Holds the old and new customer and contract identities, paired the same way as in
    /// CompanyIdentities.
    /// </summary>
    public class InstitutionIdentities
    {
        public string OldCustomerIdentity;
        public string OldContractIdentity;
        public string NewCustomerIdentity;
        public string NewContractIdentity;

        public InstitutionIdentities(string oldCustomerIdentity, string oldContractIdentity, string newCustomerIdentity, string newContractIdentity)
        {
            this.OldCustomerIdentity = oldCustomerIdentity;
            this.OldContractIdentity = oldContractIdentity;
            this.NewCustomerIdentity = newCustomerIdentity;
            this.NewContractIdentity = newContractIdentity;
        }
    }

}
