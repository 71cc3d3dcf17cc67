/*
 * Lists where a person was treated: one initial treatment place and any number of further ones.
 * Each is a TreatmentAddress with an institution name, an Address and identifier and contact
 * fields that may be unset.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Mibelio.Data.CS;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class TreatmentsStory : SentStory
    {
        public TreatmentAddress InitialTreatment;
        public IEnumerable<TreatmentAddress> FurtherTreatments;

        public TreatmentsStory(Guid storyId, DateTime creation, TreatmentAddress initialTreatment, IEnumerable<TreatmentAddress> furtherTreatments) :
            base(storyId, creation, StoryType.Treatments)
        {
            this.InitialTreatment = initialTreatment;
            // A null list becomes an empty one, so FurtherTreatments is not null right after
            // construction.
            this.FurtherTreatments = furtherTreatments ?? new List<TreatmentAddress>();
        }

        public Kle.Xsd.V1.TreatmentsType ToDTO() => TreatmentsStoryDTOExtensions.ToDTO(this);
    }

    public class TreatmentAddress
    {
        /// <summary>
        /// Sets only the institution and the address; the identifier and contact fields stay null
        /// until assigned.
        /// </summary>
        public TreatmentAddress(string treatmentInstitution, Address address)
        {
            this.TreatmentInstitution = treatmentInstitution;
            this.Address = address;
        }

        public string ZSRNumber;

        /// <summary>
        /// JSON uses the hyphenated name, which a C# identifier cannot contain.
        /// </summary>
        [JsonProperty("UID-BFS")]
        public string UID_BFS;

        public string GLNNumber;

        public string TreatmentInstitution;

        public Address Address;

        public string EmailAddress;

        public string PhoneNumber;

        public string MobilePhoneNumber;
    }
}
