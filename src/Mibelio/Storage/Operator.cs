/*
 * How a term joins earlier ones; Equal is another name for Initial.
 */
namespace Mibelio.Storage
{
    public enum Operator
    {
        Initial,
        And,
        Or,
        Equal = Initial
    }
}
