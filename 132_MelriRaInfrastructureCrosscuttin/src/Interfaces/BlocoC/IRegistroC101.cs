/*
 * Declares record C101: three non-nullable decimal amounts and no children. C100 holds it as a
 * single property, not a list.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC
{
    public interface IRegistroC101 : File.IRegistro
    {
        Decimal VL_FCP_UF_DEST   { get; set; }
        Decimal VL_ICMS_UF_DEST  { get; set; }
        Decimal VL_ICMS_UF_REM  { get; set; }
    }
}
