namespace Alririo.Xml.Security
{
    /// <summary>
    /// Handles mapping between CLR types and WS-Security surrogate types.
    /// </summary>
    public class WsseTypeResolver : XmlTypeResolver
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WsseTypeResolver"/> class.
        /// </summary>
        public WsseTypeResolver()
        {
            // Each type registered here becomes resolvable through Instance; an unregistered type
            // is absent from the mapping.
            Register<SecurityHeaderType>();
            Register<EncryptedKeyType>();
            Register<SecurityTokenReferenceType>();
            Register<KeyIdentifierType>();
            Register<BinarySecurityTokenType>();

            // Signature, timestamp, confirmation, encrypted data and ReferenceType2 are registered
            // alongside the header and token types, so one resolver covers the whole header.
            Register<SignatureType>();

            Register<TimestampType>();
            Register<SignatureConfirmationType>();

            Register<EncryptedDataType>();

            Register<ReferenceType2>();
        }
        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static readonly IXmlTypeResolver Instance = new WsseTypeResolver();
    }
}
