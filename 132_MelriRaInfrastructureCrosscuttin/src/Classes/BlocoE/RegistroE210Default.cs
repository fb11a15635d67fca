/*
 * Serializes an E210 record as its code, a movement indicator and thirteen monetary amounts,
 * written in the fixed order of the Layout statements. The class defines no child records and no
 * Contador override, so it counts through the base Registro only. No value is checked here: each
 * amount is written as it is set, including zero or negative values.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE210Default : Registro, IRegistroE210
    {
        public override MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;

        public override string REG => "E210";

        /// <summary>
        /// Written as the enum's integer value, so the numeric values of the enum members determine
        /// the output.
        /// </summary>
        public IndicadorDeMovimentoSt IND_MOV_ST { get; set; }

        public decimal VL_SLD_CRED_ANT_ST { get; set; }

        public decimal VL_DEVOL_ST { get; set; }

        public decimal VL_RESSARC_ST { get; set; }

        public decimal VL_OUT_CRED_ST { get; set; }

        public decimal VL_AJ_CREDITOS_ST { get; set; }

        public decimal VL_RETENCAO_ST { get; set; }

        public decimal VL_OUT_DEB_ST { get; set; }

        public decimal VL_AJ_DEBITOS_ST { get; set; }

        public decimal VL_SLD_DEV_ANT_ST { get; set; }

        public decimal VL_DEDUCOES_ST { get; set; }

        public decimal VL_ICMS_RECOL_ST { get; set; }

        public decimal VL_SLD_CRED_ST_TRANSPORTAR { get; set; }

        public decimal DEB_ESP_ST { get; set; }

        public override string Layout()
        {
            string linha = string.Empty;

            linha += Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true);
            // The cast turns the enum into its integer before formatting at width 1.
            linha += Formatos.FormatarAlfanumericoSpedFiscal((int)IND_MOV_ST, 1);
            // All thirteen amounts share the same formatter arguments (0, 2, true). Changing how
            // amounts are rendered means changing every one of these lines.
            linha += Formatos.FormatarNumericoSpedFiscal(VL_SLD_CRED_ANT_ST, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_DEVOL_ST, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_RESSARC_ST, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_OUT_CRED_ST, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_AJ_CREDITOS_ST, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_RETENCAO_ST, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_OUT_DEB_ST, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_AJ_DEBITOS_ST, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_SLD_DEV_ANT_ST, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_DEDUCOES_ST, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_ICMS_RECOL_ST, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_SLD_CRED_ST_TRANSPORTAR, 0, 2, true);
            // DEB_ESP_ST is the last field before the delimiter. Moving it would shift its
            // position in the output line.
            linha += Formatos.FormatarNumericoSpedFiscal(DEB_ESP_ST, 0, 2, true);

            linha += Formatos.Delimitador;

            // Trim removes any leading or trailing whitespace produced by the padded fields.
            return linha.Trim();
        }
    }
}
