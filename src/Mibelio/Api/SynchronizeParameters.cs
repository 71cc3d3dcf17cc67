/*
 * Parameters for synchronizing a company case: the stories to send, a test-case flag and a list of
 * sent story ids.
 */
using System;
using System.Collections.Generic;
using Mibelio.Data.Stories;

namespace Mibelio.Api
{
    public class SynchronizeParameters
    {
        public Guid CompanyCaseID;

        public Stories Stories;

        public bool TestCase;

        public IEnumerable<Guid> SentStories;

        public SynchronizeParameters(Guid companyCaseId, Stories stories, bool testCase, IEnumerable<Guid> sentStories = null)
        {
            CompanyCaseID = companyCaseId;
            // A null stories or sentStories argument is replaced by an empty Stories object or an
            // empty list, so readers of these fields need no null check after this constructor.
            Stories = stories ?? new Stories();
            TestCase = testCase;
            SentStories = sentStories ?? new List<Guid>();
        }
    }

    /// <summary>
    /// Holds one optional story of each kind, left null when absent; only Attachments and
    /// DialogMessages hold several. An empty Stories, as created above, has every field null.
    /// </summary>
    public class Stories
    {
        public IncapacitiesToWorkStory IncapacitiesToWork;
        public TakeWorkUpFullyStory TakeWorkUpFully;
        public AccidentDescriptionStory AccidentDescription;
        public PersonMutatedStory PersonMutated;
        public SalaryRaiseStory SalaryRaise;
        public AnnualSalaryStory AnnualSalaries;
        public AdditionsPersonStory AdditionsPersons;
        public TreatmentsStory Treatments;
        public AgreementStory Agreement;
        public PaymentStory Payment;
        public IEnumerable<AttachmentStory> Attachments;
        public IEnumerable<DialogMessageSent> DialogMessages;
        public AbsencesStory Absences;
        public SpecialCodeStory SpecialCode;
        public SpecialCoverageStory SpecialCoverages;
        public OtherEmployersStory OtherEmployers;
        public ShortTimeWorkStory ShortTimeWork;
        public ProcessCtrlRequestStory ProcessCtrl;
    }
}
