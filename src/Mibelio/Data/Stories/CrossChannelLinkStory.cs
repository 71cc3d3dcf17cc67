/*
 * A received story of type CrossChannelLink that holds credentials, a link with a URL, web service
 * and expiry date, and a description, all assigned after construction.
 */
using Kle.Xsd.V1;
using System;

namespace Mibelio.Data.Stories
{
    public class CrossChannelLinkStory : ReceivedStory
    {
        public CredentialsType Credentials;
        public Link Link;
        public string LinkDescription;

        public CrossChannelLinkStory(Guid id, string storyId, DateTime creation)
            : base(id, storyId, creation, StoryType.CrossChannelLink)
        {
        }
    }

    public class Link
    {
        public string Url;
        public string WebService;
        public DateTime ExpiryDate;
    }
}
