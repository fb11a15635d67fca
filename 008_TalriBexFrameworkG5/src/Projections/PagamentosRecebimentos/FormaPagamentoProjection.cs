using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.ServiceG5.Objects.FormasPagamento;

namespace TalriBex.FrameworkG5.Projections.PagamentosRecebimentos
{
    /// <summary>
    /// Classe responsavel por fazer a conversao do G5 de forma de pagamento para o G4
    /// </summary>
    public static class FormaPagamentoProjection
    {
        /// <summary>
        /// Retorna uma lista de ContaConversao com todos os dados convertidos do G5
        /// </summary>
        /// <param name="formasPagamento"> IEnumerable de FormaPagamento </param>
        /// <returns> IEnumerable de FormaPagamentoConversao </returns>
        public static IEnumerable<FormaPagamentoConversao> ProjectListModelAsConversao(
            this IEnumerable<FormaPagamento> formasPagamento)
            => formasPagamento.Select(formaPagamento => ProjectModelAsConversao(formaPagamento)).ToList();

        /// <summary>
        /// Converte FormaPagamento do G5 para o FormaPagamentoConversao do G4
        /// </summary>
        /// <param name="formaPagamento">FormaPagamento</param>
        /// <returns> FormaPagamentoConversao </returns>
        private static FormaPagamentoConversao ProjectModelAsConversao(FormaPagamento formaPagamento)
        {
            var formaPagamentoConversao = new FormaPagamentoConversao();
            // Parcel days, count, interval and interest are copied without any range check.
            formaPagamentoConversao.SetarFormaPagamento(formaPagamento.Id, formaPagamento.Ativo, formaPagamento.Descricao,
                formaPagamento.DiasPrimeiraParcela, formaPagamento.QuantidadeParcela, formaPagamento.DiasIntervalo,
                formaPagamento.TaxaJuro);
            return formaPagamentoConversao;
        }
    }
}
