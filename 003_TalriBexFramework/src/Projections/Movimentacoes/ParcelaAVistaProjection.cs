/*
 * Creates a single cash parcel for a document: order 1, due on the emission date, with the given
 * value and user. Payment species, cost centre, account and company come from the defaults in
 * InformacaoPadrao. The person and the chart-of-accounts entry are resolved by two helpers, from
 * the person history and from the payment flag.
 */
using System;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pessoas;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public class ParcelaAVistaProjection
    {
        public static Parcela CriarParcelaAVista(string documento, PessoaHistorico pessoaHistorico, DateTime dataEmissao, decimal valor, string nomeUsuario, bool pagamento)
        {
            return FluentFactory<ParcelaFactory>.Init()
                    .SetarAtivo(true)
                    .SetarOrdem(1)
                    .SetarDocumento(documento)
                    .SetarDescricao($"Parcela gerado pelo sistema N°-{documento}")
                    .SetarPessoa(RetornaPessoa(pessoaHistorico))
                    .SetarVencimento(dataEmissao)
                    .SetarDataEmissao(dataEmissao)
                    .SetarValor(valor)
                    .SetarEspeciePagamento(InformacaoPadrao.EspeciePagamentoPadrao)
                    .SetarPlanoConta(ObterPlanoContaPadrao(pagamento))
                    .SetarCentroCusto(InformacaoPadrao.CentroCustoPadrao)
                    .SetarConta(InformacaoPadrao.ContaPadrao)
                    .SetarNomeUsuario(nomeUsuario)
                    .SetarEmpresa(InformacaoPadrao.EmpresaSelecionada)
                    .Criar();
        }

        /// <summary>
        /// Consumer-type people map to the shared consumer record. Otherwise the result is the
        /// selected company when Emitente is set, or else the entry stored under the person's Id;
        /// SingleOrDefault gives null for an empty entry and throws if the entry holds more than
        /// one.
        /// </summary>
        private static Pessoa RetornaPessoa(PessoaHistorico pessoaHistorico)
        {
            if (pessoaHistorico.TipoPessoa == TalriBex.Framework.Models.Enums.Pessoa.TipoPessoa.Consumidor)
            {
                return InformacaoPadrao.PessoaConsumidor;
            }

            return pessoaHistorico.Emitente 
                ? InformacaoPadrao.EmpresaSelecionada
                : InformacaoPadrao.Pessoas[pessoaHistorico.Pessoa.Id].SingleOrDefault();
        }

        /// <summary>
        /// A pagamento of true selects the default inflow plan, and false selects the default
        /// outflow plan.
        /// </summary>
        private static PlanoConta ObterPlanoContaPadrao(bool pagamento)
        {
            return !pagamento
                ? InformacaoPadrao.PlanoContaSaidaPadrao
                : InformacaoPadrao.PlanoContaEntradaPadrao;
        }
    }
}
