/*
 * Holds one mandatory B440 record: an operation type, a participant code and three decimal
 * amounts. Layout renders them as a single delimited line in that order.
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
    public class RegistroB440Default : Registro, IRegistroB440
    {
        public override string REG { get; } = "B440";
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        /// <summary>
        /// The enum's underlying integer, not its name, is what appears in the line, in a field of
        /// size 1.
        /// </summary>
        public TipoDeOperacao IND_OPER { get; set; }
        public String COD_PART { get; set; }
        public Decimal VL_CONT_RT { get; set; }
        public Decimal VL_BC_ISS_RT { get; set; }
        public Decimal VL_ISS_RT { get; set; }

        /// <summary>
        /// The concatenation order fixes the column order of the output. COD_PART is limited to 60
        /// characters, and the three amounts share the same numeric formatting arguments (0, 2).
        /// The joined line is closed with Formatos.Delimitador and trimmed.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                    Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                    Formatos.FormatarAlfanumericoSpedFiscal((int)IND_OPER, 1) +
                    Formatos.FormatarAlfanumericoSpedFiscal(COD_PART, 60, true) +
                    Formatos.FormatarNumericoSpedFiscal(VL_CONT_RT, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_BC_ISS_RT, 0, 2) +
                    Formatos.FormatarNumericoSpedFiscal(VL_ISS_RT, 0, 2) +
                    Formatos.Delimitador).Trim();
        }
    }
}
