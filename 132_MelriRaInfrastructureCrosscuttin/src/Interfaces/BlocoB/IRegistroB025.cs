/*
 * Declares leaf record B025 with five decimal amounts and an Int32 COD_SERV. B035 declares
 * COD_SERV as a String, so the value cannot be assigned between the two directly.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB
{
    public interface IRegistroB025 : File.IRegistro
    {
        Decimal VL_CONT_P           { get; set; }
        Decimal VL_BC_ISS_P         { get; set; }
        Decimal ALIQ_ISS            { get; set; }
        Decimal VL_ISS_P            { get; set; }
        Decimal VL_ISNT_ISS_P       { get; set; }
        Int32 COD_SERV             { get; set; }                                              // REGISTRO B004.COD_SERV
    }
}
