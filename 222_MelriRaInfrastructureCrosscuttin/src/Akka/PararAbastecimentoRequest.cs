/*
 * Request message holding only an IdBico string, shaped like AutorizarAbastecimentoRequest.
 * Subclasses may reassign it.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class PararAbastecimentoRequest
    {
        public PararAbastecimentoRequest(string idBico)
        {
            IdBico = idBico;
        }

        public string IdBico { get; protected set; }
    }
}
