/*
 * Singleton message adapter bound to the shared domain settings; the private constructor leaves
 * Default as its only instance.
 */
using Quanotra.Swissdec.Messages;

namespace Mibelio.Messages
{
    public class KleMessageAdapter : MessageAdapter
    {
        // ReSharper disable once MemberHidesStaticFromOuterClass
        public static readonly KleMessageAdapter Default = new KleMessageAdapter();

        private KleMessageAdapter()
            : base(KleDomainSettings.Default)
        {
        }

    }
}
