/*
 * Builds a domain FormaPagamento from its conversion model through the fluent
 * FormaPagamentoFactory. It copies the active flag, description and installment settings: days to
 * the first installment, installment count, days between installments and interest rate.
 */
using TalriBex.Framework.Models.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Infrastructure.Crosscutting;
using TalriBex.Framework;
using PagamentoRecebimento = TalriBex.Framework.Models.PagamentosRecebimentos;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    public static class FormaPagamentoProjection
    { 
        /// <summary>
        /// The method is an extension, so a null conversion model reaches the body and fails on its
        /// first property access with a NullReferenceException.
        /// </summary>
        public static FormaPagamento RetornaObjetoFormaPagamento(this FormaPagamentoConversao formaPagamentoConversao)
        { 
            // Values pass to the factory unchanged, and Criar returns the finished instance after
            // all six setters.
            return FluentFactory<FormaPagamentoFactory>.Init()
                                                       .SetarAtivo(formaPagamentoConversao.Ativo)
                                                       .SetarDescricao(formaPagamentoConversao.Descricao)
                                                       .SetarDiasPrimeiraParcela(formaPagamentoConversao.DiasPrimeiraParcela)
                                                       .SetarQuantidadeParcela(formaPagamentoConversao.QuantidadeParcela)
                                                       .SetarDiasIntervalo(formaPagamentoConversao.DiasIntervalo)
                                                       .SetarTaxaJuro(formaPagamentoConversao.TaxaJuro)
                                                       .Criar();
        }
    }
}
