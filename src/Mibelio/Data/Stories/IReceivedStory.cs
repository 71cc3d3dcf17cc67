/*
 * Common shape of received stories; unlike sent ones, StoryID here is a string.
 */
namespace Mibelio.Data.Stories
{
    using System;
    
    public interface IReceivedStory {
        Guid Id { get; set; }
        string StoryID { get; set; }
        StoryType StoryType { get; set; }
        DateTime Creation { get; set; }
    }
}
