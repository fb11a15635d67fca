/*
 * Memory-tape-detail request with no range, keeping only the inherited validity check.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfArquivoMemoriaFitaDetalheTotal : EcfArquivoMemoriaFitaDetalhe
    {

    }
}
