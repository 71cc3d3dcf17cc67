using Quanotra.Swissdec.Transmitter;

namespace Quanotra.Swissdec.Consumer
{
    /// <summary>
    /// The transmitter's announcement to the consumer it connects to, telling who it is.
    /// </summary>
    public class ConsumerClientStarted
    {
        /// <summary>
        /// Shared instance, with the default consumer info.
        /// </summary>
        public static readonly ConsumerClientStarted Default = new ConsumerClientStarted(ConsumerInfo.Default);

        public ConsumerClientStarted(ConsumerInfo consumerInfo)
        {
            this.ConsumerInfo = consumerInfo;
        }

        public ConsumerInfo ConsumerInfo { get; }
    }
}
