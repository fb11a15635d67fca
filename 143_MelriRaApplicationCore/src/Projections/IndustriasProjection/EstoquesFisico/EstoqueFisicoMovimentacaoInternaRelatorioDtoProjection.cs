/*
 * Maps the domain's internal stock movement report rows into report DTOs, either one record at a
 * time or as a sequence. The collection method materializes its input and then reuses the
 * single-item mapping for each element, so both paths produce identical DTOs.
 */
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.EstoquesFisico
{
    public static class EstoqueFisicoMovimentacaoInternaRelatorioDtoProjection
    {
        /// <summary>
        /// Copies each field onto a new DTO; text fields go through ToStringEmptyWhenNull, while
        /// Quantidade and Data are assigned as they are. For NomeUsuario, a null name stops the ?.
        /// chain and the ?? supplies string.Empty; otherwise the name is lowercased before
        /// PrimeiraLetraMaiuscula is applied.
        /// </summary>
        public static EstoqueFisicoMovimentacaoInternaRelatorioDto ProjectedAsDto(this EstoqueFisicoMovimentacaoInternaRelatorio estoqueFisicoMovimentacaoInternaRelatorio) => new EstoqueFisicoMovimentacaoInternaRelatorioDto
        {
            EstoqueFisicoDestino = estoqueFisicoMovimentacaoInternaRelatorio.EstoqueFisicoDestino.ToStringEmptyWhenNull(),
            EstoqueFisicoOrigem = estoqueFisicoMovimentacaoInternaRelatorio.EstoqueFisicoOrigem.ToStringEmptyWhenNull(),
            NomeUsuario = estoqueFisicoMovimentacaoInternaRelatorio.NomeUsuario?.ToLower()?.PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
            ProdutoDescricao = estoqueFisicoMovimentacaoInternaRelatorio.ProdutoDescricao.ToStringEmptyWhenNull(),
            ProdutoCodigoInterno = estoqueFisicoMovimentacaoInternaRelatorio.ProdutoCodigoInterno.ToStringEmptyWhenNull(),
            Quantidade = estoqueFisicoMovimentacaoInternaRelatorio.Quantidade,
            InformacaoEstoque = estoqueFisicoMovimentacaoInternaRelatorio.InformacaoEstoque.ToStringEmptyWhenNull(),
            Data = estoqueFisicoMovimentacaoInternaRelatorio.Data,
            Colaborador = estoqueFisicoMovimentacaoInternaRelatorio.Colaborador.ToStringEmptyWhenNull(),
            Observacao = estoqueFisicoMovimentacaoInternaRelatorio.Observacao.ToStringEmptyWhenNull()
        };

        public static IEnumerable<EstoqueFisicoMovimentacaoInternaRelatorioDto> ProjectedAsCollectionDto(this IEnumerable<EstoqueFisicoMovimentacaoInternaRelatorio> itens)
        {
            var _itens = itens.ToListEmptyWhenNull();

            // Select is deferred, so the mapping runs each time the returned sequence is
            // enumerated, against the list built above; an empty list returns Enumerable.Empty
            // instead.
            return _itens.Any() ? _itens.Select(x => ProjectedAsDto(x)) : Enumerable.Empty<EstoqueFisicoMovimentacaoInternaRelatorioDto>();
        }
    }
}
