/*
 * A sent dialog message that carries a description, paragraphs, a previous reference, sections, a
 * standard dialog ID and a title. Parse converts it to the KLE DialogMessageType through
 * DialogMessageDTOExtensions.
 */
using Kle.Xsd.V1;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Mibelio.Data.DTO;
using System;
using System.Collections.Generic;

namespace Mibelio.Data.Stories
{
    public class DialogMessageSent : SentStory
    {
        public string Description;
        public IEnumerable<Paragraph> Paragraphs;
        public Previous Previous;
        public IEnumerable<Section> Sections;
        public string StandardDialogID;  // Dialog ID selected by InsuranceClaim management tool
        public string Title;

        /// <summary>
        /// Unlike the other sent stories here, the story type is passed in by the caller rather
        /// than fixed, so the stored StoryType can differ from DialogMessage.
        /// </summary>
        public DialogMessageSent(
            Guid storyId,
            DateTime creation,
            StoryType storyType,
            string description,
            IEnumerable<Paragraph> paragraphs,
            Previous previous,
            IEnumerable<Section> sections,
            string standardDialogId,
            string title)
            :
            base(storyId, creation, storyType)
        {
            Description = description;
            Paragraphs = paragraphs;
            Previous = previous;
            Sections = sections;
            StandardDialogID = standardDialogId;
            Title = title;
        }

        /// <summary>
        /// Overrides the base method so the name is always DialogMessage, whatever StoryType was
        /// passed.
        /// </summary>
        public override string GetStoryName()
        {
            return StoryType.DialogMessage.ToString();
        }

        public DialogMessageType Parse()
        {
            return DialogMessageDTOExtensions.ToDTO(this);
        }
    }
}
