using Alririo;

namespace Quanotra.Swissdec.Consumer
{
    public static class ConsumerMessage
    {
        /// <summary>
        /// Two null messages match each other; a null and a non-null message never match.
        /// </summary>
        public static bool Match(IConsumerMessage? request, IConsumerMessage? response)
        {
            var id1 = request?.EntityId;
            var id2 = response?.EntityId;

            if (id1.HasValue != id2.HasValue)
            {
                return false;
            }


            if (id1.HasValue == false)
            {
                return true;
            }

            return id1.GetValueOrDefault() == id2.GetValueOrDefault();
        }
    }
}
