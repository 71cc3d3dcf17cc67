/*
 * Reports changed personal data as of ValidAsOf: a new person id, last and first name, an Address
 * and an optional WithdrawalDate. ToDTO hands the mapping to PersonMutatedStoryDTOExtensions.
 */
using System;
using Mibelio.Data.CS;
using Mibelio.Data.DTO;

namespace Mibelio.Data.Stories
{
    public class PersonMutatedStory : SentStory
    {
        public Guid NewPersonId;
        public System.DateTime ValidAsOf;
        /// <summary>
        /// Nullable, so the story can be sent without a withdrawal date.
        /// </summary>
        public System.DateTime? WithdrawalDate;
        public string Lastname;
        public string Firstname;
        public Address Address;

        public PersonMutatedStory(Guid storyId, DateTime creation, Guid newPersonId, DateTime validAsOf,
            DateTime? withdrawalDate, string lastname, string firstname, Address address)
            : base(storyId, creation, StoryType.PersonMutated)
        {
            this.NewPersonId = newPersonId;
            this.ValidAsOf = validAsOf;
            this.WithdrawalDate = withdrawalDate;
            this.Lastname = lastname;
            this.Firstname = firstname;
            this.Address = address;
        }

        public Kle.Xsd.V1.PersonMutatedType ToDTO() => PersonMutatedStoryDTOExtensions.ToDTO(this);
    }
}
