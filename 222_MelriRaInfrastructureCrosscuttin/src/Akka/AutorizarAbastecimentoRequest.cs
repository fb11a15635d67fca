/*
 * Request message holding only an IdBico string. Subclasses may reassign it through the protected
 * setter.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class AutorizarAbastecimentoRequest
    {
        public AutorizarAbastecimentoRequest(string idBico)
        {
            IdBico = idBico;
        }

        public string IdBico { get; protected set; }
    }
}
