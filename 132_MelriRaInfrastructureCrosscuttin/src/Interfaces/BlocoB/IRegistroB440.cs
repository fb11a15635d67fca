/*
 * Declares leaf record B440: an IND_OPER enum and a COD_PART string, followed by three
 * non-nullable decimal totals.
 */
using System;
using Enum = MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB
{
    public interface IRegistroB440 : File.IRegistro
    {
        Enum.TipoDeOperacao IND_OPER { get; set; }
        String COD_PART { get; set; }                               // REGISTRO 0150.COD_PART
        Decimal VL_CONT_RT { get; set; }
        Decimal VL_BC_ISS_RT { get; set; }
        Decimal VL_ISS_RT { get; set; }
    }
}
