/*
 * Concrete fiscal-memory request whose text name gets a "TDM" prefix and a "_CON.txt" suffix, and
 * whose binary name ends in ".bin". It has no range of its own, so the inherited name-only check
 * decides Valido.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfArquivoMemoriaTotal : EcfArquivoMemoriaFiscal
    {
        /// <summary>
        /// For example, "TDM#_&lt;date&gt;_&lt;time&gt;_CON.txt".
        /// </summary>
        public override string NomeArquivo => "TDM" + CaractereSubstituir + "_" + HelperDate.FormatarData(DataHora, FormatoData.AaaaMmDd) + "_" + HelperTime.FormatarHora(DataHora, FormatoHora.HHmmss) + "_CON.txt";
        public override string NomeArquivoBinario => CaractereSubstituir + "_" + HelperDate.FormatarData(DataHora, FormatoData.AaaaMmDd) + "_" + HelperTime.FormatarHora(DataHora, FormatoHora.HHmmss) + ".bin";

        public EcfArquivoMemoriaTotal()
        {

        }
    }
}
