/*
 * Fixed outgoing nature with the highest code in NaturezasOperacao.Dados, 23, of base type
 * OutrasSaidasNaoPreestabelecidas.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The fixed nature 23: Outras operações.
    /// </summary>
    public class OutrasOperacoes : NaturezaOperacaoPredefinida, INaturezaOperacaoSaida
    {
        public OutrasOperacoes() : base(23, "Outras operações", TipoBaseNaturezaOperacao.OutrasSaidasNaoPreestabelecidas)
        {
        }
    }
}
