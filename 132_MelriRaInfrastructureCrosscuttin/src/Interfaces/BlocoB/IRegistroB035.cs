/*
 * Declares leaf record B035, mirroring B025's five decimal amounts but with COD_SERV as a String,
 * which keeps any leading zeros an Int32 would drop.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB
{
    public interface IRegistroB035 : File.IRegistro
    {
        Decimal VL_CONT_P           { get; set; }
        Decimal VL_BC_ISS_P         { get; set; }
        Decimal ALIQ_ISS            { get; set; }
        Decimal VL_ISS_P            { get; set; }
        Decimal VL_ISNT_ISS_P       { get; set; }
        String COD_SERV             { get; set; }                                              // REGISTRO B004.COD_SERV
    }
}
