/*
 * Flattens movements into per-item DTOs for listings, and projects items into the rows of a
 * person's history. Each row copies movement header fields such as number, type, date, situation,
 * person and operator next to the item's own projection. Subtype-only data is taken through To<>
 * casts and falls back to empty or false.
 */
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Itens
{
    public static class ItemMovimentacaoProjection
    {
        /// <summary>
        /// Returns one DTO per item across all movements, in movement order and then item order; a
        /// null or empty input gives a new empty list.
        /// </summary>
        public static IEnumerable<ItemMovimentacaoDto> ProjectedAsCollectionItemMovimentacaoDto(this IEnumerable<Movimentacao> movimentacoes)
        {
            var movimentacoesLista = movimentacoes.ToListEmptyWhenNull();
            if (movimentacoesLista.Any())
            {
                return movimentacoesLista.SelectMany(movimentacao =>
                {
                    // Takes the first history entry's NomeUsuario and upper-cases its first
                    // letter, e.g. "maria" becomes "Maria". A movement with no history gives an
                    // empty string. The name needs at least one character for Substring.
                    var operador = movimentacao.Historicos.FirstOrDefault() == null ? string.Empty : $"{movimentacao.Historicos.FirstOrDefault().NomeUsuario.Substring(0, 1).ToUpper()}{movimentacao.Historicos.FirstOrDefault().NomeUsuario.Substring(1)}";

                    // The inner ToList fixes each movement's items, but the outer SelectMany stays
                    // lazy until the result is enumerated.
                    return movimentacao.Itens.Select(item => new ItemMovimentacaoDto()
                    {
                        NumeroMovimentacao = movimentacao.Numero,
                        Tipo = movimentacao.Tipo,
                        DataHoraEmissao = movimentacao.DataHoraEmissao,
                        Situacao = movimentacao.Situacao.ProjectedAsDto(),
                        Pessoa = movimentacao.Pessoa.ProjectedPessoaHistoricoAsDto(),
                        Operador = operador.ToStringEmptyWhenNull(),
                        DescricaoStatusDocumentoAuxiliarOrdemServico = movimentacao.To<DocumentoAuxiliarVendaOrdemServico>()?.StatusDocumentoAuxiliarOrdemServico?.Status?.Descricao.ToStringEmptyWhenNull() ?? string.Empty,
                        MovimentacaoItemFinanceiro = movimentacao.To<NotaFiscalConsumidorEletronica>()?.MovimentacaoItemFinanceiro ?? false,
                        Item = item.ProjectedAsDto(),
                        InformacaoEstoque = item.Is<IItemDocumentoAuxiliarProduto>() ? item.To<IItemDocumentoAuxiliarProduto>()?.ObterInformacaoAdicionaisProduto(item.To<IItemDocumentoAuxiliarProduto>().EstoqueMovimentacao).ToStringEmptyWhenNull() : string.Empty,
                    })
                    .ToList();
                });
            }
            return new List<ItemMovimentacaoDto>();
        }
        /// <summary>
        /// The cancelado argument marks the whole movement. The row shows "Sim" when either the
        /// item or the movement is cancelled, and "Não" only when neither is.
        /// </summary>
        public static HistoricoPessoaItemMovimentacaoDto ProjectedAsHistoricoPessoaItemMovimentacaoDto(this IItem item, bool cancelado)
        {
            return new HistoricoPessoaItemMovimentacaoDto
            {
                Descricao = item.ProdutoServico.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                Codigo = item.ProdutoServico.CodigoInterno.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                Quantidade = item.Quantidade,
                Total = item.Total,
                ValorUnitario = item.PrecoUnitario,
                Desconto = item.TotalDesconto,
                Cancelado = (item.Cancelado || cancelado) ? "Sim" : "Não"
            };
        }
        /// <summary>
        /// Empty or null input returns Enumerable.Empty. Otherwise the rows are produced lazily,
        /// each with the same cancelado flag.
        /// </summary>
        public static IEnumerable<HistoricoPessoaItemMovimentacaoDto> ProjectedAsCollectionHistoricoPessoaItemMovimentacaoDto
        (this IEnumerable<IItem> itens, bool cancelado)
        {
            var itensLista = itens.ToListEmptyWhenNull();
            if (!itensLista.Any())
            {
                return Enumerable.Empty<HistoricoPessoaItemMovimentacaoDto>();
            }

            return itensLista.Select(item =>
            {
                return item.ProjectedAsHistoricoPessoaItemMovimentacaoDto(cancelado);
            });
        }
    }
}
