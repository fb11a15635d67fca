/*
 * Builds the text-file name for this fiscal-memory export from the inherited CaractereSubstituir
 * and DataHora values.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfArquivoBinarioMemoriaFiscalData : EcfArquivoMemoriaFiscalData
    {
        public override string NomeArquivo
        {
            get
            {
                // The name is rebuilt on each read from the current DataHora, its parts are joined
                // by underscores, and it ends in .txt.
                return string.Concat(CaractereSubstituir, "_", HelperDate.FormatarData(DataHora, Enum.FormatoData.DdMmAaaa), "_", HelperTime.FormatarHora(DataHora, Enum.FormatoHora.HHmmss), ".txt");
            }
        }
    }
}
