/*
 * Extracts voucher payments from a payment list and turns each one into an InformacaoVale that
 * carries code, description, value and amount paid.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using ItemPagamento = TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens.ItemPagamento;
using ItemPagamentoVale = TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens.ItemPagamentoVale;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class InformacaoValeProjection
    {
        /// <summary>
        /// OfType keeps only ItemPagamentoVale entries, dropping other payment kinds and nulls, and
        /// ToList builds the results at once. Each element is built with InformacaoVale's own
        /// Init/Build chain, not with a FluentFactory.
        /// </summary>
        public static IEnumerable<InformacaoVale> MorfarCollectionInformacoesVale(this IEnumerable<ItemPagamento> itensVale)
            => itensVale.OfType<ItemPagamentoVale>().Select(MorfarCollectionInformacaoVale).ToList();

        private static InformacaoVale MorfarCollectionInformacaoVale(this ItemPagamentoVale itemVale)
            => InformacaoVale.Init()
                .ComCodigo(itemVale.Codigo)
                .ComDescricao(itemVale.Descricao)
                .ComValor(itemVale.Valor)
                .ComValorPago(itemVale.ValorPago)
                .Build();
    }
}
