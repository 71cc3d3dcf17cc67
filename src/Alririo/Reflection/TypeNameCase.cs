/*
 * Lists the casings TypeNameOptions can apply to generated type names.
 */
using System.Collections.Immutable;

namespace Alririo.Reflection
{
    public enum TypeNameCase
    {
        PascalCase = 0,
        CamelCase = 1,
        SnakeCase = 2
    }
}
