/*
 * Holds the single shared JSON settings instance, built once at class initialization.
 */
using Alririo.Json;
using Quanotra.Swissdec.Messages;
using Formatting = Newtonsoft.Json.Formatting;

namespace Mibelio.Messages
{
    public static class KleDomainSettings
    {
        public static readonly JsonDomainSettings Default = new KleDomainBuilder().Build();
    }
}
