/*
 * Declares leaf record B420: five non-nullable decimal values and an Int32 COD_SERV, which drops
 * any leading zeros of a code.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB
{
    public interface IRegistroB420 : File.IRegistro
    {
        Decimal VL_CONT { get; set; }
        Decimal VL_BC_ISS { get; set; }
        Decimal ALIQ_ISS { get; set; }
        Decimal VL_ISNT_ISS { get; set; }
        Decimal VL_ISS { get; set; }
        Int32 COD_SERV { get; set; }                                                            // REGISTRO B004.COD_SERV
    }
}
