/*
 * Lists OPAE record kinds: a header, eight numbered types and a footer.
 */
namespace Quanotra.Pain.Converter.OpaeToPain
{
    public enum OpaeTransactionType
    {
        Header,
        Opae22,
        Opae24,
        Opae27,
        Opae28,
        Opae32,
        Opae34,
        Opae37,
        Opae38,
        Footer
    }
}
