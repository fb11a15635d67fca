/*
 * Empty request message; its type alone carries the meaning.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class BicoSemComunicacaoRequest
    {
        public BicoSemComunicacaoRequest()
        {
        }
    }
}
