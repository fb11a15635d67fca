/*
 * Builds a ConfiguracaoConversao from an Integridade record. The Entrada, Saida and Financeiro
 * sections get fixed defaults. Only the interest percentage and the interest calculation type come
 * from the input.
 */
using TalriBex.Framework.Models.Configuracoes;
using TalriBex.Framework.Models.Enums.Configuracoes;
using TalriBex.ServiceAdmG4.Objects.Configuracoes;

namespace TalriBex.FrameworkAdmG4.Projections.Configuracoes
{
    public class ConfiguracaoProjection
    {
        public static ConfiguracaoConversao ProjectModelAsConversao(Integridade integridade)
        {
            var configuracaoConversao = new ConfiguracaoConversao();

            configuracaoConversao.Entrada.SetarSequenciaMovimentacaoNfe();
            configuracaoConversao.Saida.SetarSequenciaMovimentacaoNfe();
            configuracaoConversao.Saida.SetarSequenciaMovimentacaoNfce();
            configuracaoConversao.Saida.SetarImprimirDetalheDaVendaNfce(true);

            // CentroCusto and PlanoConta for both entry and exit are set to 0, whatever the
            // integridade holds.
            configuracaoConversao.Financeiro.SetarCentroCustoEntrada(0);
            configuracaoConversao.Financeiro.SetarCentroCustoSaida(0);

            configuracaoConversao.Financeiro.SetarPlanoContaEntrada(0);
            configuracaoConversao.Financeiro.SetarPlanoContaSaida(0);

            configuracaoConversao.Financeiro.SetarPercentualJuro(integridade.Financeiro_JurosRec);
            // The boolean flag is stored as the enum member's name in text form. For example, true
            // gives "JurosSimples" and false gives "JurosComposto".
            configuracaoConversao.Financeiro.SetarTipoCalculoJuro(integridade.Financeiro_Juros_Simples
                                                                  ? TipoCalculoJuro.JurosSimples.ToString()
                                                                  : TipoCalculoJuro.JurosComposto.ToString());

            return configuracaoConversao;
        }
    }
}
