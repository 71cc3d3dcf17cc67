/*
 * Common shape of sent stories: Guid StoryID, type, creation time and name.
 */
namespace Mibelio.Data.Stories
{
    using System;

    public interface ISentStory
    {
        Guid StoryID { get; set; }
        StoryType StoryType { get; set; }
        DateTime Creation { get; set; }
        string GetStoryName();
    }
}
