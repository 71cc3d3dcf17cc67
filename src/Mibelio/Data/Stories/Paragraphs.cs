/*
 * Plain data holders for request and response references, titled sections, and numbered paragraphs
 * that have value and answer parts.
 */
namespace Mibelio.Data.Stories
{
    /// <summary>
    /// Pairs a request id with a response id.
    /// </summary>
    public class Previous
    {
        public string RequestId;
        public string ResponseId;

        public Previous(string requestId, string responseId)
        {
            this.RequestId = requestId;
            this.ResponseId = responseId;
        }
    }

    public class Section
    {
        public string Heading;
        public string Description;
        public string SectionId;

        public Section(string heading, string description, string sectionId)
        {
            this.Heading = heading;
            this.Description = description;
            this.SectionId = sectionId;
        }
    }

    /// <summary>
    /// Holds both a ValueParagraph and an AnswerParagraph next to the IsAnswer flag. The
    /// constructor accepts any combination and does not check them against each other.
    /// </summary>
    public class Paragraph
    {
        public short Id;
        public string Label;
        public string SectionId;
        public bool IsAnswer;
        public ValueParagraph ValueParagraph;
        public AnswerParagraph AnswerParagraph;

        public Paragraph(short id, string label, string sectionId, bool isAnswer, ValueParagraph valueParagraph, AnswerParagraph answerParagraph)
        {
            this.Id = id;
            this.Label = label;
            this.SectionId = sectionId;
            this.IsAnswer = isAnswer;
            this.ValueParagraph = valueParagraph;
            this.AnswerParagraph = answerParagraph;
        }
    }

    /// <summary>
    /// The constructor sets only IsBoolean. The other fields keep their defaults until assigned:
    /// false, DateTime.MinValue, 0, null and the enum's zero value.
    /// </summary>
    public class ValueParagraph
    {
        public bool IsBoolean;
        public bool Boolean;
        public System.DateTime Date;
        public System.DateTime DateTime;
        public double DoubleValue;
        public int Integer;
        public string StringValue;
        public Kle.Xsd.V1.YesNoUnknownType YesNoUnknown;

        public ValueParagraph(bool isBoolean)
        {
            this.IsBoolean = isBoolean;
        }
    }

}
