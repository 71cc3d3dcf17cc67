/*
 * Lists the four DTA transaction types that GetDtaPayment dispatches on.
 */
namespace Quanotra.Pain.Converter.DtaToPain
{
    public enum TransactionType
    {
        TA826,
        TA827,
        TA830,
        TA836
    }
}
