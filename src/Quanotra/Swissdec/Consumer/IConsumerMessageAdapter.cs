using Protos = Quanotra.Swissdec.Consumer.Proto;

namespace Quanotra.Swissdec.Consumer
{
    /// <summary>
    /// Turns consumer messages into the gRPC envelope and back.
    /// </summary>
    public interface IConsumerMessageAdapter
    {
        Protos.Message Convert(IConsumerMessage value);

        IConsumerMessage Convert(Protos.Message value);
    }
}
