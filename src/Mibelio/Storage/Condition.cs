/*
 * One filter term: a dot-separated member path, the value it must equal, and how it joins the
 * previous term.
 */
namespace Mibelio.Storage
{
    public class Condition
    {
        public Condition(string path, Operator prefixOperator = Operator.Initial, object value = null)
        {
            Path = path;
            PrefixOperator = prefixOperator;
            Value = value;
        }
        public string Path { get; }
        public Operator PrefixOperator { get; }
        public object Value { get; }
    }
}
