/*
 * Builds a fixed conversion configuration: a new ConfiguracaoConversao whose entry and exit
 * sections get their Nfe and Nfce movement sequences set and whose financial section gets zero for
 * every cost center and chart-of-accounts value.
 */
using TalriBex.Framework.Models.Configuracoes;

namespace TalriBex.FrameworkRalnora.Projections.Configuracoes
{
    public class ConfiguracaoProjection
    {
        /// <summary>
        /// Takes no input, so every call returns a new object with the same settings.
        /// </summary>
        public static ConfiguracaoConversao ProjectModelAsConversao()
        {
            var configuracaoConversao = new ConfiguracaoConversao();

            configuracaoConversao.Entrada.SetarSequenciaMovimentacaoNfe();
            configuracaoConversao.Saida.SetarSequenciaMovimentacaoNfe();
            configuracaoConversao.Saida.SetarSequenciaMovimentacaoNfce();
            configuracaoConversao.Saida.SetarImprimirDetalheDaVendaNfce(true);
            configuracaoConversao.Financeiro.SetarCentroCustoEntrada(0);
            configuracaoConversao.Financeiro.SetarCentroCustoSaida(0);
            configuracaoConversao.Financeiro.SetarPlanoContaEntrada(0);
            configuracaoConversao.Financeiro.SetarPlanoContaSaida(0);

            return configuracaoConversao;
        }
    }
}
