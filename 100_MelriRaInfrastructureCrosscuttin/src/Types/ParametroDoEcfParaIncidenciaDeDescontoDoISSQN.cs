/*
 * Codes this ISSQN discount parameter as S or N, with Sim as 0, the reverse of
 * IndicadorDeCancelamento.
 */
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types
{
    public enum ParametroDoEcfParaIncidenciaDeDescontoDoISSQN
    {
        [Descricao("S")]
        Sim = 0,
        [Descricao("N")]
        Nao = 1
    }
}
