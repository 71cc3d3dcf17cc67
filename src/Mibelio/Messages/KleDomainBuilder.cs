/*
 * Configures JSON domain settings for the message domain: how type names are written, which
 * namespaces' types are admitted, and which assemblies are searched for them. KleDomainSettings
 * builds it once into a shared default that the message adapter then uses.
 */
using System.Reflection;
using Alririo.Json;
using Alririo.Reflection;
using Quanotra.Swissdec.Messages;
using Newtonsoft.Json;
using Mibelio.Data.KLE;
using Mibelio.Domains;
using Mibelio.Domains.Salaires;
using Mibelio.Views;
using Quanotra.Swissdec.Consumer;

namespace Mibelio.Messages
{
    public class KleDomainBuilder : JsonDomainSettingsBuilder
    {
        /// <summary>
        /// Type names drop the Memo and Message suffixes, and the Salaires domain namespace is
        /// written under the short alias Salaires. Only types in the listed namespaces pass the
        /// filter.
        /// </summary>
        public KleDomainBuilder()
            : base (
                new TypeNameOptions()
                    .RemoveSuffixes("Memo", "Message")
                    .AddNamespaceAlias("Mibelio.Domains.Salaires", "Salaires"),
                new Alririo.Reflection.TypeFilter()
                    .IncludeNamespace("Mibelio.Domains.Salaires")
                    .IncludeNamespace("Mibelio.Messages")
                    .IncludeNamespace("Mibelio.Views.Lanralin")
                    .IncludeNamespace("Mibelio.Views.CS")
                    .IncludeNamespace("Mibelio.Data.KLE")
                    .IncludeNamespace("Mibelio.Data.CS")
                    .IncludeNamespace("Mibelio.Data.DTO")
                    .IncludeNamespace("Mibelio.Data.Stories")
                    .IncludeNamespace("Quanotra.Swissdec.Consumer"),
                AssemblyCollection.Empty
                    .Include(typeof(KleMessage).Assembly)
                    .Include(typeof(Query).Assembly)
                    .Include(typeof(IView).Assembly)
                    .Include(typeof(DeclarationType).Assembly)
            )

        {
            // Output is indented and null-valued members are omitted, so a null property and an
            // absent one produce the same JSON.
            this.UseSettingsEnhancer(settings =>
            {
                settings.Formatting = Newtonsoft.Json.Formatting.Indented;
                settings.NullValueHandling = NullValueHandling.Ignore;
            });
        }
    }
}
