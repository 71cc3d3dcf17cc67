/*
 * Defines the data shapes for dialog messages: the parameters of a dialog, and an answer paragraph
 * with its typed answer value. AnswerValueParagraph holds a value and a default for each possible
 * answer type side by side. Its flag fields record which boolean and yes/no values are set,
 * because bool and enum fields have no null to mark absence.
 */
using System;
using System.Collections.Generic;
using Kle.Xsd.V1;

namespace Mibelio.Data.Stories
{
    public class DialogMessageParameter
    {
        public string Description;
        public IEnumerable<Paragraph> Paragraphs;
        public Previous Previous;
        public IEnumerable<Section> Sections;
        public string DialogId;
        public string Title;

        public DialogMessageParameter(string description, IEnumerable<Paragraph> paragraphs, Previous previous, IEnumerable<Section> sections, string dialogId, string title)
        {
            Description = description;
            Paragraphs = paragraphs;
            Previous = previous;
            Sections = sections;
            DialogId = dialogId;
            Title = title;
        }
    }

    public class AnswerValueParagraph
    {
        /// <summary>
        /// The constructor sets only these four flags and IsBoolean. All value and default fields
        /// keep their type defaults, such as false, DateTime.MinValue, zero or null, until they are
        /// assigned.
        /// </summary>
        public bool BoolDefined;
        public bool BooleanDefaultDefined;
        public bool YesNoDefined;
        public bool YesNoDefaultDefined;

        /// <summary>
        /// Independent of BoolDefined; the constructor stores each flag as it is passed.
        /// </summary>
        public bool IsBoolean;

        public bool Boolean;
        public bool BooleanDefault;

        public DateTime Date;
        public DateTime DateDefault;

        public DateTime DateTime;
        public DateTime DateTimeDefault;

        public double DoubleValue;
        public double DoubleValueDefault;

        public int Integer;
        public int IntegerDefault;

        public string StringValue;
        public string StringValueDefault;

        public YesNoUnknownType YesNoUnknown;
        public YesNoUnknownType YesNoUnknownDefault;

        public AnswerValueParagraph(bool isBoolean, bool boolDefined, bool boolDefaultDefined, bool yesNoDefined, bool yesNoDefaultDefined)
        {
            IsBoolean = isBoolean;
            BoolDefined = boolDefined;
            BooleanDefaultDefined = boolDefaultDefined;
            YesNoDefined = yesNoDefined;
            YesNoDefaultDefined = yesNoDefaultDefined;
        }
    }

    public class AnswerParagraph
    {
        public string Problem;
        public EmptySimpleType Option;
        /// <summary>
        /// Stored separately from Option and never derived from it.
        /// </summary>
        public bool HasOption;
        public AnswerValueParagraph AnswerValueParagraph;

        public AnswerParagraph(string problem, EmptySimpleType option, bool hasOption, AnswerValueParagraph answerValueParagraph)
        {
            Problem = problem;
            Option = option;
            HasOption = hasOption;
            AnswerValueParagraph = answerValueParagraph;
        }
    }
}
