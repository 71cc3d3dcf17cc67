/*
 * Decides whether a response pairs with a request by comparing their entity ids. A null message
 * counts as having no id, and two messages without ids match.
 */
using Alririo;

namespace Quanotra.Swissdec.Consumer
{
    public static class ConsumerMessage
    {
        public static bool Match(IConsumerMessage? request, IConsumerMessage? response)
        {
            var requestId = request?.EntityId;
            var responseId = response?.EntityId;

            // If exactly one side has an id, they cannot pair, whatever that id is.
            if (requestId.HasValue != responseId.HasValue)
            {
                return false;
            }


            if (requestId.HasValue == false)
            {
                return true;
            }

            return requestId.GetValueOrDefault() == responseId.GetValueOrDefault();
        }
    }
}
