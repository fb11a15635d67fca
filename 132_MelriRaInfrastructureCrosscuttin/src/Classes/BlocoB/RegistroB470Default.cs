/*
 * Carries the mandatory B470 totals as fourteen decimal amounts and writes them after REG as one
 * delimited line.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoB
{
    public class RegistroB470Default : Registro, IRegistroB470
    {
        public override string REG { get; } = "B470";
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        /// <summary>
        /// All amounts are plain decimals that default to 0, so any value left unset is still
        /// written as a column rather than omitted.
        /// </summary>
        public Decimal VL_CONT { get; set; }
        public Decimal VL_MAT_TERC { get; set; }
        public Decimal VL_MAT_PROP { get; set; }
        public Decimal VL_SUB { get; set; }
        public Decimal VL_ISNT { get; set; }
        public Decimal VL_DED_BC { get; set; }
        public Decimal VL_BC_ISS { get; set; }
        public Decimal VL_BC_ISS_RT { get; set; }
        public Decimal VL_ISS { get; set; }
        public Decimal VL_ISS_RT { get; set; }
        public Decimal VL_DED { get; set; }
        public Decimal VL_ISS_REC { get; set; }
        public Decimal VL_ISS_ST { get; set; }
        public Decimal VL_ISS_REC_UNI { get; set; }
        

        /// <summary>
        /// The concatenation order defines the output columns and matches the property order above,
        /// so adding, removing or reordering an amount shifts every later column. Each amount goes
        /// through FormatarNumericoSpedFiscal with the same (0, 2) arguments. The line is then
        /// closed with Formatos.Delimitador and trimmed of surrounding whitespace.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                    Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                    Formatos.FormatarNumericoSpedFiscal(VL_CONT, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_MAT_TERC, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_MAT_PROP, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_SUB, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_ISNT, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_DED_BC, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_BC_ISS, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_BC_ISS_RT, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_ISS, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_ISS_RT, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_DED, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_ISS_REC, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_ISS_ST, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_ISS_REC_UNI, 0, 2) +
                    Formatos.Delimitador
                ).Trim();
        }
    }
}
