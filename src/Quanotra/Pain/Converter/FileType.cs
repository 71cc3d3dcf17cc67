/*
 * Internal enum naming two input file kinds, Dta and Opae.
 */
using System;

namespace Quanotra.Pain.Converter
{
    internal enum FileType
    {
        Dta,
        Opae
    }
}
