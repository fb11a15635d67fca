/*
 * Declares leaf record B470 with fourteen decimal totals, none nullable, so each always has a
 * number. B001 holds it as a single property made through CriarRegistroB470 rather than in a list.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB
{
    public interface IRegistroB470 : File.IRegistro
    {
        Decimal VL_CONT     { get; set; }
        Decimal VL_MAT_TERC { get; set; }
        Decimal VL_MAT_PROP { get; set; }
        Decimal VL_SUB      { get; set; }
        Decimal VL_ISNT     { get; set; }
        Decimal VL_DED_BC   { get; set; }
        Decimal VL_BC_ISS   { get; set; }
        Decimal VL_BC_ISS_RT    { get; set; }
        Decimal VL_ISS      { get; set; }
        Decimal VL_ISS_RT   { get; set; }
        Decimal VL_DED      { get; set; }
        Decimal VL_ISS_REC  { get; set; }
        Decimal VL_ISS_ST   { get; set; }
        Decimal VL_ISS_REC_UNI  { get; set; }
    }
}
