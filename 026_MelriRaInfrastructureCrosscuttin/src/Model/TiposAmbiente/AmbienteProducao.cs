/*
 * Defines the production environment, code TiposAmbiente.Producao (1), listed first in
 * TiposAmbiente.Dados.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposAmbiente
{
    public class AmbienteProducao : TipoAmbiente
    {
        public AmbienteProducao() : base(TiposAmbiente.Producao, "Produção")
        {
        }
    }
}
