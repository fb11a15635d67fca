/*
 * Maps annual balance-sheet and annual inventory domain objects into their DTOs for the
 * application layer. The two public ProjectedAsDto entry points pass their item collections to
 * private ProjectedAsCollectionDto overloads. C# picks the overload by the collection's element
 * type: BalanceteItemAnual, TotalizacaoItemAnual or InventarioAnualItem. Inventory items then call
 * the public InventarioMes projection once for each of the twelve months. Every value is copied as
 * it stands, and nothing is summed or recalculated here.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.DemonstrativosResultado;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Balancetes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.DemonstrativoResultado
{
    public static class DemonstrativoResultadoProjection
    {
        /// <summary>
        /// Itens and Totais hold deferred LINQ queries rather than built lists. Their mapping runs
        /// only when a caller enumerates them, and it runs again on every enumeration.
        /// EmpresaReferencia is placed in the field named IdEmpresa.
        /// </summary>
        public static BalanceteAnualDto ProjectedAsDto(this IBalanceteAnual balancete)
        {
            var dto = new BalanceteAnualDto
            {
                Consolidado = balancete.Consolidado,
                DataInicial = balancete.DataInicial,
                DataFinal = balancete.DataFinal,
                IdEmpresa = balancete.EmpresaReferencia,
                Itens = balancete.Itens.ProjectedAsCollectionDto(),
                Totais = balancete.Totais.ProjectedAsCollectionDto(),
                ContaReferencia = balancete.ContaReferencia.ToStringEmptyWhenNull()
            };

            return dto;
        }

        /// <summary>
        /// Total is copied from the source, not derived from the monthly values. An item whose
        /// twelve months add up to 90 but whose Total is 100 keeps 100 in the DTO.
        /// </summary>
        private static IEnumerable<BalanceteAnualItemDto> ProjectedAsCollectionDto(this IEnumerable<BalanceteItemAnual> itens)
        {

            return itens.ToListEmptyWhenNull()
                .Select(x => new BalanceteAnualItemDto
                {
                    CodigoUnico = x.CodigoUnico,
                    Descricao = x.Descricao,
                    IsPrincipal = x.IsPrincipal,
                    IsUltimoNivel = x.IsUltimoNivel,
                    ValorJaneiro = x.ValorJaneiro,
                    ValorFevereiro = x.ValorFevereiro,
                    ValorMarco = x.ValorMarco,
                    ValorAbril = x.ValorAbril,
                    ValorMaio = x.ValorMaio,
                    ValorJunho = x.ValorJunho,
                    ValorJulho = x.ValorJulho,
                    ValorAgosto = x.ValorAgosto,
                    ValorSetembro = x.ValorSetembro,
                    ValorOutubro = x.ValorOutubro,
                    ValorNovembro = x.ValorNovembro,
                    ValorDezembro = x.ValorDezembro,
                    Total = x.Total,
                    IsVisivelDre = x.IsVisivelDre
                });
        }

        /// <summary>
        /// One DTO is made per totalisation entry, carrying Mes, Tipo and Valor. Entries keep the
        /// source order, with no grouping or de-duplication by month or type.
        /// </summary>
        private static IEnumerable<TotalizacaoItemAnualDto> ProjectedAsCollectionDto(this IEnumerable<TotalizacaoItemAnual> itens)
        {

            return itens.ToListEmptyWhenNull()
                .Select(x => new TotalizacaoItemAnualDto
                {
                    Mes = x.Mes,
                    Tipo = x.Tipo,
                    Valor = x.Valor
                });
        }

        /// <summary>
        /// Only Itens is mapped, so the DTO takes nothing else from InventarioAnual.
        /// </summary>
        public static InventarioAnualDto ProjectedAsDto(this InventarioAnual inventarioAnual)
        {
            return new InventarioAnualDto
            {
                Itens = inventarioAnual.Itens.ProjectedAsCollectionDto()
            };
        }

        /// <summary>
        /// Each month's InventarioMes goes through the public ProjectedAsDto below, giving twelve
        /// nested month DTOs per item in a fixed January-to-December field layout.
        /// </summary>
        private static IEnumerable<InventarioAnualItemDto> ProjectedAsCollectionDto(this IEnumerable<InventarioAnualItem> itens)
        {
            return itens.ToListEmptyWhenNull()
                .Select(x => new InventarioAnualItemDto
                {
                    CodigoInterno = x.CodigoInterno,
                    Descricao = x.Descricao,
                    InventarioJaneiro = x.InventarioJaneiro.ProjectedAsDto(),
                    InventarioFevereiro = x.InventarioFevereiro.ProjectedAsDto(),
                    InventarioMarco = x.InventarioMarco.ProjectedAsDto(),
                    InventarioAbril = x.InventarioAbril.ProjectedAsDto(),
                    InventarioMaio = x.InventarioMaio.ProjectedAsDto(),
                    InventarioJunho = x.InventarioJunho.ProjectedAsDto(),
                    InventarioJulho = x.InventarioJulho.ProjectedAsDto(),
                    InventarioAgosto = x.InventarioAgosto.ProjectedAsDto(),
                    InventarioSetembro = x.InventarioSetembro.ProjectedAsDto(),
                    InventarioOutubro = x.InventarioOutubro.ProjectedAsDto(),
                    InventarioNovembro = x.InventarioNovembro.ProjectedAsDto(),
                    InventarioDezembro = x.InventarioDezembro.ProjectedAsDto()
                });
        }

        /// <summary>
        /// Total is copied, not computed from Quantidade and Preco. With Quantidade 3 and Preco 2,
        /// the DTO's Total is whatever the source holds, not necessarily 6.
        /// </summary>
        public static InventarioMesDto ProjectedAsDto(this InventarioMes inventarioMes)
        {
            return new InventarioMesDto
            {
                Mes = inventarioMes.Mes,
                Quantidade = inventarioMes.Quantidade,
                Preco = inventarioMes.Preco,
                Total = inventarioMes.Total
            };
        }
    }
}
