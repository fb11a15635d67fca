/*
 * Abstract base for memory-tape-detail requests. It keeps the shared timestamp and validity rule,
 * and swaps the file-name prefix to "MFD" and the binary extension to ".mfd".
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public abstract class EcfArquivoMemoriaFitaDetalhe : EcfArquivoMemoriaFiscal
    {
        /// <summary>
        /// Same layout as the base name, for example "MFD#_&lt;date&gt;_&lt;time&gt;.txt".
        /// </summary>
        public override string NomeArquivo => "MFD" + CaractereSubstituir + "_" + HelperDate.FormatarData(DataHora, FormatoData.AaaaMmDd) + "_" + HelperTime.FormatarHora(DataHora, FormatoHora.HHmmss) + ".txt";

        public override string NomeArquivoBinario => CaractereSubstituir + "_" + HelperDate.FormatarData(DataHora, FormatoData.AaaaMmDd) + "_" + HelperTime.FormatarHora(DataHora, FormatoHora.HHmmss) + ".mfd";

        /// <summary>
        /// Protected, so only the range-specific subclasses can be created.
        /// </summary>
        protected EcfArquivoMemoriaFitaDetalhe()
        {

        }
    }
}
