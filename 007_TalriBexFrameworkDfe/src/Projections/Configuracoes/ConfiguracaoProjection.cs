/*
 * Builds a new ConfiguracaoConversao on each call and fills it in before returning it. It sets the
 * Nfe sequence on both Entrada and Saida, and the Nfce sequence and Nfce sale-detail printing on
 * Saida. It sets 0 for the entry and exit CentroCusto and PlanoConta in Financeiro.
 */
using TalriBex.Framework.Models.Configuracoes;

namespace TalriBex.FrameworkDfe.Projections.Configuracoes
{
    public class ConfiguracaoProjection
    {
        public static ConfiguracaoConversao ProjectModelAsConversao()
        {
            var configuracoesGerais = new ConfiguracaoConversao();

            configuracoesGerais.Entrada.SetarSequenciaMovimentacaoNfe();
            configuracoesGerais.Saida.SetarSequenciaMovimentacaoNfe();
            configuracoesGerais.Saida.SetarSequenciaMovimentacaoNfce();
            configuracoesGerais.Saida.SetarImprimirDetalheDaVendaNfce(true);

            configuracoesGerais.Financeiro.SetarCentroCustoEntrada(0);
            configuracoesGerais.Financeiro.SetarCentroCustoSaida(0);
            configuracoesGerais.Financeiro.SetarPlanoContaEntrada(0);
            configuracoesGerais.Financeiro.SetarPlanoContaSaida(0);


            return configuracoesGerais;
        }
    }
}
