/*
 * Converts a balancete read model into a BalanceteDto with nested item, grouping and total DTOs.
 * ProjectedAsDto copies the header fields and hands each child collection to a private
 * ProjectedAsCollectionDto overload, which the compiler picks by the collection's element type.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
    public static class BalanceteProjection
    {
        public static BalanceteDto ProjectedAsDto(this IBalancete balancete)
        {
            return new BalanceteDto
            {
                Consolidado = balancete.Consolidado,
                DataInicial = balancete.DataInicial,
                DataFinal = balancete.DataFinal,
                IdEmpresa = balancete.EmpresaReferencia,
                Itens = balancete.Itens.ProjectedAsCollectionDto(),
                Totais = balancete.Totais.ProjectedAsCollectionDto(),
                ContaReferencia = balancete.ContaReferencia.ToStringEmptyWhenNull()
            };
        }

        /// <summary>
        /// Flags and description come from x.Entity, while code and value come from the item
        /// itself.
        /// </summary>
        private static IEnumerable<BalanceteItemDto> ProjectedAsCollectionDto(this IEnumerable<BalanceteItem> itens)
            => itens.ToListEmptyWhenNull().Select(x => new BalanceteItemDto
            {
                Ativo = x.Entity.Ativo,
                Descricao = x.Entity.Descricao.ToStringEmptyWhenNull(),
                CodigoUnico = x.CodigoUnico,
                CodigoUnicoOrdenacao = x.CodigoUnico,
                Valor = x.Valor,
                IsPrincipal = x.Entity.IsPrincipal,
                IsUltimoNivel = x.Entity.IsUltimoNivel,
                Itens = x.Itens.ProjectedAsCollectionDto()
            });

        private static IEnumerable<ItemAgrupamentoDto> ProjectedAsCollectionDto(this IEnumerable<IItemAgrupamento> itens)
            => itens.ToListEmptyWhenNull().Select(x => new ItemAgrupamentoDto
            {
                Descricao = x.Descricao.ToStringEmptyWhenNull(),
                CodigoUnico = x.CodigoUnico,
                Valor = x.Valor
            });

        private static IEnumerable<TotalizacaoItemDto> ProjectedAsCollectionDto(this IEnumerable<TotalizacaoItem> itens)
            => itens.ToListEmptyWhenNull().Select(x => new TotalizacaoItemDto
            {
                Tipo = x.Tipo,
                Valor = x.Valor
            });
    }
}
