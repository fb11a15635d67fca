/*
 * Message naming an IdEmpresa and IdBico pair, both set in the constructor. Subclasses may
 * reassign them through the protected setters.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class RemoverQuebraContinuidadeEncerranteResponse
    {
        public RemoverQuebraContinuidadeEncerranteResponse(string idEmpresa, string idBico)
        {
            this.IdEmpresa = idEmpresa;
            this.IdBico = idBico;


        }

        public string IdEmpresa { get; protected set; }
        public string IdBico { get; protected set; }
    }
}
