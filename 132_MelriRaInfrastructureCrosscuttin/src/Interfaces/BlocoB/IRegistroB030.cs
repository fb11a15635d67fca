/*
 * Declares record B030, covering a NUM_DOC_INI to NUM_DOC_FIN range of 64-bit numbers on one
 * DT_DOC. It has QTD_CANC, four decimal totals and a list of B035 children. Unlike B020, none of
 * its value fields is nullable.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB
{
    public interface IRegistroB030 : File.IRegistro
    {
        String COD_MOD { get; set; }
        String SER { get; set; }
        Int64 NUM_DOC_INI { get; set; }
        Int64 NUM_DOC_FIN { get; set; }
        DateTime DT_DOC { get; set; }
        Int32 QTD_CANC { get; set; }
        Decimal VL_CONT { get; set; }
        Decimal VL_ISNT_ISS { get; set; }
        Decimal VL_BC_ISS { get; set; }
        Decimal VL_ISS { get; set; }
        String COD_INF_OBS	{ get; set; }                                       // REGISTRO 0460.COD_OBS

        List<IRegistroB035> RegistroB035 { get; set; }

        IRegistroB035 CriarRegistroB035();
        void AdicionarRegistroB035(IRegistroB035 registroB035);
    }
}
