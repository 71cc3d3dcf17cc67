/*
 * Internal enum naming two languages, French and German.
 */
namespace Quanotra.Pain.Converter
{
    internal enum Language
    {
        French,
        German
    }
}
