#if !NET472
namespace Microsoft.CodeAnalysis
{
    // ReSharper disable once InconsistentNaming
    internal sealed class EmbeddedAttribute : System.Attribute
    {

    }
}
#endif
