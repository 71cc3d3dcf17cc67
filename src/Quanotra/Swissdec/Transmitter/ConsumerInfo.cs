/*
 * Immutable description of the transmitter for a consumer: its consumer kind, producer, name,
 * version, certificate and the protocol version it uses for each of ELM, KLE and IXMEVAN.
 */
namespace Quanotra.Swissdec.Transmitter
{
    /// <summary>
    /// What a consumer is told of the transmitter that connects to it.
    /// </summary>
    public class ConsumerInfo
    {
        /// <summary>
        /// Default presents the Salaires consumer kind with an empty certificate, ELM protocol 5.0,
        /// and KLE and IXMEVAN 1.0.
        /// </summary>
        public static readonly ConsumerInfo Default = new ConsumerInfo(ConsumerKind.Salaires, "Quanotra", "Swissdec Transmitter", "1.0", "", 5.0m, 1.0m, 1.0m);

        /// <summary>
        /// Values are stored as given, with no checks, so a null name or certificate passes
        /// through.
        /// </summary>
        public ConsumerInfo(ConsumerKind consumerKind, string producer, string name, string version, string certificate, decimal elmVersion, decimal kleVersion, decimal ixmevanVersion)
        {
            ConsumerKind = consumerKind;
            Producer = producer;
            Name = name;
            Version = version;
            Certificate = certificate;
            ElmVersion = elmVersion;
            KleVersion = kleVersion;
            IxmevanVersion = ixmevanVersion;
        }

        public ConsumerKind ConsumerKind { get; }
        public string Producer { get; }
        public string Name { get; }
        public string Version { get; }
        public string Certificate { get; }
        public decimal ElmVersion { get; }
        public decimal KleVersion { get; }
        public decimal IxmevanVersion { get; }
    }
}
