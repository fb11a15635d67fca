/*
 * Maps EstoqueFisico aggregates and the product stock data that refers to them between domain and
 * DTO form. A single EstoqueFisico goes out through ProjectedAsDto and comes back through Morfar.
 * The product side only goes outward and nests three levels: each ProdutoEstoqueFisico carries its
 * quantities, and each quantity carries its history entries. Each level has its own
 * ProjectedAsCollectionDto overload that calls the matching item projection. Every collection
 * overload returns an empty sequence when its list has no items, and otherwise projects lazily
 * with Select.
 */
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.EstoquesFisico
{
    public static class EstoqueFisicoProjection
    {
        public static EstoqueFisicoDto ProjectedAsDto(this Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico.EstoqueFisico estoqueFisico)
        {
            // A null aggregate becomes an EstoqueFisicoDtoNull, the type Morfar checks for to
            // return null on the way back.
            if (estoqueFisico.IsNull())
                return new EstoqueFisicoDtoNull();

            var dto = new EstoqueFisicoDto
            {
                Descricao = estoqueFisico.Descricao.ToStringEmptyWhenNull()

            };

            // Only Descricao is set here; the shared EntityProjection receives the dto and the
            // entity, and the cast back requires it to return an EstoqueFisicoDto.
            return (EstoqueFisicoDto)EntityProjection.ProjectedAsDto(dto, estoqueFisico);
        }

        public static IEnumerable<EstoqueFisicoDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico.EstoqueFisico> itens)
        {
            var itensList = itens.ToListEmptyWhenNull();

            // The empty sequence is typed with the null DTO subtype and passes as
            // IEnumerable<EstoqueFisicoDto> through covariance; it holds no items either way.
            if (!itensList.Any())
                return Enumerable.Empty<EstoqueFisicoDtoNull>();

            return itensList.Select(ProjectedAsDto);
        }

        public static Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico.EstoqueFisico Morfar(this EstoqueFisicoDto dto, string idEmpresa)
        {
            // A real DTO is rebuilt with its Id, Versao and Ativo carried into the factory, and
            // the caller's idEmpresa becomes the company reference; an EstoqueFisicoDtoNull yields
            // null.
            if (!dto.Is<EstoqueFisicoDtoNull>())
                return FluentFactory<EstoqueFisicoFactory>.Init()
                    .SetarDescricao(dto.Descricao)
                    .SetarEmpresaReferencia(idEmpresa)
                    .SetarAtivo(dto.Ativo)
                    .SetarId(dto.Id)
                    .SetarVersao((dto.Versao))
                    .Criar();

            return null;
        }

        public static IEnumerable<ProdutoEstoqueFisicoDto> ProjectedAsCollectionDto(this IEnumerable<ProdutoEstoqueFisico> itens)
        {
            var itensList = itens.ToListEmptyWhenNull();

            if (!itensList.Any())
                return Enumerable.Empty<ProdutoEstoqueFisicoDto>();

            return itensList.Select(ProjectedAsDto);
        }

        /// <summary>
        /// Text fields are normalised to strings through the null helpers, and the quantities are
        /// projected through the overload below.
        /// </summary>
        public static ProdutoEstoqueFisicoDto ProjectedAsDto(this ProdutoEstoqueFisico produtoEstoqueFisico)
        {
            return new ProdutoEstoqueFisicoDto()
            {
                CodigoInterno = produtoEstoqueFisico.CodigoInterno.ToStringEmptyWhenNull(),
                CodigoBarras = produtoEstoqueFisico.CodigoBarras.ToStringEmptyWhenNull(),
                Descricao = produtoEstoqueFisico.Descricao.ToStringEmptyWhenNull(),
                QuantidadesEstoqueFisico = ProjectedAsCollectionDto(produtoEstoqueFisico.QuantidadesEstoqueFisico)
            };
        }

        public static IEnumerable<QuantidadeEstoqueFisicoDto> ProjectedAsCollectionDto(this IEnumerable<QuantidadeEstoqueFisico> itens)
        {
            var itensList = itens.ToListEmptyWhenNull();

            if (!itensList.Any())
                return Enumerable.Empty<QuantidadeEstoqueFisicoDto>();

            return itensList.Select(ProjectedAsDto);
        }

        public static QuantidadeEstoqueFisicoDto ProjectedAsDto(this QuantidadeEstoqueFisico quantidadeEstoqueFisico)
        {
            return new QuantidadeEstoqueFisicoDto()
            {
                EstoqueFisico = quantidadeEstoqueFisico.EstoqueFisico.ToStringEmptyWhenNull(),
                Quantidade = quantidadeEstoqueFisico.Quantidade,
                Informacao = quantidadeEstoqueFisico.Informacao.ToStringEmptyWhenNull(),
                Historicos = ProjectedAsCollectionDto(quantidadeEstoqueFisico.Historicos),
            };
        }

        public static IEnumerable<HistoricoQuantidadeEstoqueFisicoDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoQuantidadeEstoqueFisico> itens)
        {
            var itensList = itens.ToListEmptyWhenNull();

            if (!itensList.Any())
                return Enumerable.Empty<HistoricoQuantidadeEstoqueFisicoDto>();

            return itensList.Select(ProjectedAsDto);
        }

        public static HistoricoQuantidadeEstoqueFisicoDto ProjectedAsDto(this HistoricoQuantidadeEstoqueFisico historicoQuantidadeEstoqueFisico)
        {
            return new HistoricoQuantidadeEstoqueFisicoDto()
            {
                Quantidade = historicoQuantidadeEstoqueFisico.Quantidade,
                Tipo = historicoQuantidadeEstoqueFisico.Tipo.ToStringEmptyWhenNull(),
                DataInclusao = historicoQuantidadeEstoqueFisico.Data
            };
        }
    }
}
