/*
 * Formats an E520 record as seven monetary amounts after the record code, in the fixed order of
 * the Layout statements. No value is derived or checked here: each amount is written exactly as it
 * was set. The class has no child records, so its count comes only from the base Registro.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE520Default : Registro, IRegistroE520
    {
        public decimal VL_SD_ANT_IPI { get; set; }

        public decimal VL_DEB_IPI { get; set; }

        public decimal VL_CRED_IPI { get; set; }

        public decimal VL_OD_IPI { get; set; }

        public decimal VL_OC_IPI { get; set; }

        public decimal VL_SC_IPI { get; set; }

        public decimal VL_SD_IPI { get; set; }

        public override MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;

        public override string REG => "E520";

        public override string Layout()
        {
            string linha = string.Empty;

            linha += Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true);
            // Each amount uses the same formatter arguments (0, 2, true), so rendering changes
            // apply line by line.
            linha += Formatos.FormatarNumericoSpedFiscal(VL_SD_ANT_IPI, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_DEB_IPI, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_CRED_IPI, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_OD_IPI, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_OC_IPI, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_SC_IPI, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_SD_IPI, 0, 2, true);

            // The delimiter follows the seventh amount.
            linha += Formatos.Delimitador;

            return linha.Trim();
        }
    }
}
