/*
 * Builds the text-file name for this detail-tape memory export from the inherited
 * CaractereSubstituir and DataHora values.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfArquivoBinarioMemoriaFitaDetalheData : EcfArquivoMemoriaFitaDetalheData
    {
        public override string NomeArquivo
        {
            get
            {
                // The name is rebuilt on each read from the current DataHora. This gives
                // CaractereSubstituir_date_time.txt.
                return string.Concat(CaractereSubstituir, "_", HelperDate.FormatarData(DataHora, Enum.FormatoData.DdMmAaaa), "_", HelperTime.FormatarHora(DataHora, Enum.FormatoHora.HHmmss), ".txt");
            }
        }
    }
}
