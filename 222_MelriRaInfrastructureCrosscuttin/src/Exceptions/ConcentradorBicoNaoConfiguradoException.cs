/*
 * Exception whose message states that the given concentrator nozzle is not configured in the
 * system.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Exceptions
{
    public class ConcentradorBicoNaoConfiguradoException : ConcentradorBaseException
    {
        public ConcentradorBicoNaoConfiguradoException(string bicoConcentrador)
        {
            Mensagem = $"Bico {bicoConcentrador} do concentrador não configurado no sistema.";
        }
    }
}
