/*
 * Defines the homologation environment, whose code is the TiposAmbiente.Homologacao constant, 2.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposAmbiente
{
    public class AmbienteHomologacao : TipoAmbiente
    {
        public AmbienteHomologacao() : base(TiposAmbiente.Homologacao, "Homologação")
        {
        }
    }
}
