using Alririo.Json;
using Quanotra.Swissdec.Consumer;

namespace Quanotra.Swissdec.Messages
{
    /// <summary>
    /// A consumer message adapter for a JSON domain, pairing replies by entity identifier.
    /// </summary>
    public class MessageAdapter : ConsumerMessageAdapter
    {
        public MessageAdapter(JsonDomainSettings jsonSettings)
            : base(jsonSettings)
        {
        }
    }
}
