namespace Alririo.Xml.Security
{
    /// <summary>
    /// Handles conversion between CLR types and WS-Security surrogate schemas.
    /// </summary>
    public class WsseTypeConverter : XmlTypeAnonymousConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WsseTypeConverter"/> class.
        /// </summary>
        private WsseTypeConverter()
            : base(WsseTypeResolver.Instance, WsseNamespaces.All, true)
        { }

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static WsseTypeConverter Instance = new WsseTypeConverter();
    }
}
