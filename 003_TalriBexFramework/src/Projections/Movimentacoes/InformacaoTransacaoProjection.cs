/*
 * Builds POS and TEF transaction details from the card items in a payment list. Both public
 * methods filter with OfType, which drops non-card items and null entries. Each card item is then
 * mapped through its own factory, and the cardholder is linked through MorfarHistorico from the
 * Pessoas projections.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens;
using TalriBex.Framework.Projections.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using ItemPagamento = TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens.ItemPagamento;
using ItemPagamentoCartao = TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens.ItemPagamentoCartao;

namespace TalriBex.Framework.Projections.Movimentacoes
{
    public static class InformacaoTransacaoProjection
    {
        /// <summary>
        /// ToList runs the mapping immediately, so enumerating the result again does not call the
        /// factories again.
        /// </summary>
        public static IEnumerable<InformacaoTransacaoPos> MorfarCollectionInformacoesTransacoesPos(this IList<ItemPagamento> itensPagamentoCartao)
            => itensPagamentoCartao.OfType<ItemPagamentoCartao>()
                .Select(MorfarInformacaoTransacaoPos)
                .ToList();

        private static InformacaoTransacaoPos MorfarInformacaoTransacaoPos(this ItemPagamentoCartao itemPagamentoCartao)
            => FluentFactory<InformacaoTransacaoPosFactory>.Init()
                .SetarDescricao(itemPagamentoCartao.Descricao)
                .SetarIsDebito(itemPagamentoCartao.Debito)
                .SetarValor(itemPagamentoCartao.Valor)
                .SetarCodigoAutorizacao(itemPagamentoCartao.Codigo.ToString())
                .SetarPessoa(itemPagamentoCartao.PessoaHistorico.MorfarHistorico())
                .Criar();

        public static IEnumerable<InformacaoTransacaoTef> MorfarCollectionInformacoesTransacoesTef(this IList<ItemPagamento> itensPagamentoCartao)
            => itensPagamentoCartao.OfType<ItemPagamentoCartao>().Select(MorfarInformacaoTransacaoTef).ToList();

        /// <summary>
        /// Unlike the POS form, the TEF detail carries no value and receives Codigo without
        /// conversion. It stores the card item's Descricao as the network.
        /// </summary>
        private static InformacaoTransacaoTef MorfarInformacaoTransacaoTef(this ItemPagamentoCartao itemPagamentoCartao)
            => FluentFactory<InformacaoTransacaoTefFactory>.Init()
                .SetarCodigoAutorizacaoTef(itemPagamentoCartao.Codigo)
                .SetarRede(itemPagamentoCartao.Descricao)
                .SetarIsDebito(itemPagamentoCartao.Debito)
                .SetarPessoa(itemPagamentoCartao.PessoaHistorico.MorfarHistorico())
                .Criar();
    }
}
