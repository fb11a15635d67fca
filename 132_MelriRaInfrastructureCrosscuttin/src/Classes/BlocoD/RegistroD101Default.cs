/*
 * Holds three decimal amounts for the optional D101 record, set through the constructor or the
 * public setters, and writes them after the record code.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoD
{
    public class RegistroD101Default : Registro, IRegistroD101
    {
        /// <summary>
        /// Every amount must be supplied at construction because there is no parameterless
        /// constructor; no value is checked, so zero or negative amounts are stored as given.
        /// </summary>
        public RegistroD101Default(decimal vlFcpUfDest, decimal vlIcmsUfDest, decimal vlIcmsUfRem)
        {
            VL_FCP_UF_DEST = vlFcpUfDest;
            VL_ICMS_UF_DEST = vlIcmsUfDest;
            VL_ICMS_UF_REM = vlIcmsUfRem;
        }

        public override string REG
        {
            get { return "D101"; }
        }

        public decimal VL_FCP_UF_DEST { get; set; }
        public decimal VL_ICMS_UF_DEST { get; set; }
        public decimal VL_ICMS_UF_REM { get; set; }

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Opcional; }
        }

        public override string Layout()
        {
            // The amounts use the numeric formatter without width arguments, in the order
            // VL_FCP_UF_DEST, VL_ICMS_UF_DEST, VL_ICMS_UF_REM, followed by the delimiter, and the
            // result is trimmed.
            var layout = string.Empty
                + Formatos.FormatarAlfanumericoSpedFiscal(REG, 4)
                + Formatos.FormatarNumericoSpedFiscal(VL_FCP_UF_DEST)
                + Formatos.FormatarNumericoSpedFiscal(VL_ICMS_UF_DEST)
                + Formatos.FormatarNumericoSpedFiscal(VL_ICMS_UF_REM)
                + Formatos.Delimitador;

            return layout.Trim();
        }
    }
}
