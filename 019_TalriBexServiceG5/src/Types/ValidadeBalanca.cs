/*
 * Scale validity unit, marked Obsolete, whose labels are the single letters D and M.
 */
using System;
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    [Obsolete("Enum descontinuado. Utilizar o Enum IntervaloValidade")]
    public enum ValidadeBalanca
    {
        [Description("D")]
        Dias = 0,
        [Description("M")]
        Meses = 1,
    }
}
