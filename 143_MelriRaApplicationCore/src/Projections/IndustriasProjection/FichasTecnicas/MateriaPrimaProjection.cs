/*
 * Maps the raw materials of a technical sheet to two DTO shapes and back. MateriaPrimaDto carries
 * the full record and is the shape Morfar turns back into an entity.
 * MateriaPrimaOutrasInformacoesDto is a read-only summary of description, unit and quantities,
 * including QuantidadePossivelProduzir. Each collection method materializes its input, returns an
 * empty sequence when there is nothing to map, and otherwise lazily applies the matching
 * single-item projection.
 */
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Core;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.FichasTecnicas
{
    public static class MateriaPrimaProjection
    {

        /// <summary>
        /// Copies the numeric fields and Tipo as they are and passes text fields through
        /// ToStringEmptyWhenNull; ProdutoReferencia uses ToStringEmptyWhenDefault instead.
        /// </summary>
        public static MateriaPrimaDto ProjectedAsDto(this MateriaPrima materiaPrima) => new MateriaPrimaDto
        {
            Descricao = materiaPrima.Descricao.ToStringEmptyWhenNull(),
            PrecoCusto = materiaPrima.PrecoCusto,
            ProdutoReferencia = materiaPrima.ProdutoReferencia.ToStringEmptyWhenDefault(),
            Quantidade = materiaPrima.Quantidade,
            UnidadeMedida = materiaPrima.UnidadeMedida.ToStringEmptyWhenNull(),
            PercentualPerda = materiaPrima.PercentualPerda,
            Tipo = materiaPrima.Tipo,
            QuantidadeDisponivel = materiaPrima.QuantidadeDisponivel,
            QuantidadeFalta = materiaPrima.QuantidadeFalta,
            QuantidadeNecessaria = materiaPrima.QuantidadeNecessaria,
            Observacao = materiaPrima.Observacao.ToStringEmptyWhenNull(),
            MostrarQuantidadeEmHora = materiaPrima.MostrarQuantidadeEmHora
        };

        public static IEnumerable<MateriaPrimaDto> ProjectedAsCollectionDto(this IEnumerable<MateriaPrima> materiasPrimas)
        {
            var _materiasPrimas = materiasPrimas.ToListEmptyWhenNull();

            return _materiasPrimas.Any() ? _materiasPrimas.Select(ProjectedAsDto) : Enumerable.Empty<MateriaPrimaDto>();
        }

        /// <summary>
        /// QuantidadeNecessaria here is filled from the entity's Quantidade, not from its
        /// QuantidadeNecessaria, so the two DTO shapes can show different values under the same
        /// name.
        /// </summary>
        public static MateriaPrimaOutrasInformacoesDto ProjectedAsMateriaPrimaDto(this MateriaPrima materiaPrima) => new MateriaPrimaOutrasInformacoesDto
        {
            Descricao = materiaPrima.Descricao.ToStringEmptyWhenNull(),
            UnidadeMedida = materiaPrima.UnidadeMedida.ToStringEmptyWhenNull(),
            QuantidadeDisponivel = materiaPrima.QuantidadeDisponivel,
            QuantidadeNecessaria = materiaPrima.Quantidade,
            QuantidadePossivelProduzir = materiaPrima.QuantidadePossivelProduzir
        };

        public static IEnumerable<MateriaPrimaOutrasInformacoesDto> ProjectedAsMateriaPrimaCollectionDto(this IEnumerable<MateriaPrima> materiasPrimas)
        {
            var _materiasPrimas = materiasPrimas.ToListEmptyWhenNull();

            return _materiasPrimas.Any() ? _materiasPrimas.Select(x => x.ProjectedAsMateriaPrimaDto()) : Enumerable.Empty<MateriaPrimaOutrasInformacoesDto>();
        }

        /// <summary>
        /// QuantidadeDisponivel, QuantidadeFalta and QuantidadeNecessaria are not passed to the
        /// builder, so any values they hold in the DTO are dropped. Only Observacao goes through
        /// IsEmptyUseNull; the other text fields reach the builder as received.
        /// </summary>
        public static MateriaPrima Morfar(this MateriaPrimaDto materiaPrimaDto) => MateriaPrima
            .Criar()
            .ComDescricao(materiaPrimaDto.Descricao)
            .ComPercentualPerda(materiaPrimaDto.PercentualPerda)
            .ComPrecoCusto(materiaPrimaDto.PrecoCusto)
            .ComProdutoReferencia(materiaPrimaDto.ProdutoReferencia)
            .ComQuantidade(materiaPrimaDto.Quantidade)
            .ComUnidadeMedida(materiaPrimaDto.UnidadeMedida)
            .ComTipo(materiaPrimaDto.Tipo)
            .ComObservacao(materiaPrimaDto.Observacao.IsEmptyUseNull())
            .ComMostrarQuantidadeEmHora (materiaPrimaDto.MostrarQuantidadeEmHora)
            .Build();


        public static IEnumerable<MateriaPrima> MorfarCollection(this IEnumerable<MateriaPrimaDto> materiasPrimas)
        {
            var _materiasPrimas = materiasPrimas.ToListEmptyWhenNull();

            // Select is deferred, so each entity is built only when the result is enumerated;
            // callers such as EtapaProducaoProjection.Morfar materialize it with
            // ToListEmptyWhenNull.
            return _materiasPrimas.Any() ? _materiasPrimas.Select(x => x.Morfar()) : Enumerable.Empty<MateriaPrima>();
        }
    }
}
