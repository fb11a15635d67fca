/*
 * Fixed nature code 3, typed as outgoing (INaturezaOperacaoSaida), base type Devolucao, active by
 * default.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The fixed nature 3: Devolução.
    /// </summary>
    public class Devolucao : NaturezaOperacaoPredefinida, INaturezaOperacaoSaida
    {
        public Devolucao() : base(3, "Devolução", TipoBaseNaturezaOperacao.Devolucao)
        {
        }
    }
}
