/*
 * Maps the industrial scheduling aggregate and its parts to DTOs, and maps scheduling DTOs back to
 * domain objects. Every collection method follows one pattern: it turns a possibly-null input into
 * a list, and if that list has elements it maps each one with the matching single-item method.
 * Because `Select` is deferred, item mapping runs each time the result is enumerated, and each run
 * yields new DTO instances. The `Morfar` methods go the other way, rebuilding domain objects
 * through a factory or fluent builders. The print-view methods nest: a schedule holds orders, each
 * order holds stages, and each stage holds raw materials.
 */
using MelriRa.Application.Core.Projections.IndustriasProjection.OrdensProducao;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Industrias.Programacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting;
using ItemProgramacaoIndustria = MelriRa.Domain.Main.Aggregates.IndustriasAgg.Programacoes.ItemProgramacaoIndustria;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.Programacoes
{
    public static class ProgramacaoIndustriaProjection
    {
        public static ProgramacaoIndustriaDto ProjectedAsDto(this ProgramacaoIndustria programacaoIndustria)
        {
            // A null aggregate yields a `ProgramacaoIndustriaDtoNull` instance rather than null,
            // so callers can read DTO members without a null check. Otherwise the filled DTO and
            // the entity both go to the two-argument `ProjectedAsDto` overload, and its result is
            // returned. The cast gives both branches of the conditional a common type.
            return HelperObject.IsNull(programacaoIndustria)
                ? new ProgramacaoIndustriaDtoNull()
                : (ProgramacaoIndustriaDto)new ProgramacaoIndustriaDto
                {
                    Descricao = programacaoIndustria.Descricao.ToStringEmptyWhenNull(),
                    Historicos = programacaoIndustria.Historicos.ProjectedAsCollectionDto(),
                    Situacao = programacaoIndustria.Situacao.ProjectedAsDto(),
                    DataHoraInicial = programacaoIndustria.DataHoraInicial,
                    DataHoraFinal = programacaoIndustria.DataHoraFinal,
                    IntervaloOrdens = programacaoIndustria.IntervaloOrdens,
                    Itens = programacaoIndustria.Itens.ProjectedAsCollectionDto(),
                    Sequencial = programacaoIndustria.Sequencial,
                    Interrupcoes = programacaoIndustria.Interrupcoes.ProjectedAsCollectionDto()
                }.ProjectedAsDto(programacaoIndustria);
        }

        public static IEnumerable<ProgramacaoIndustriaDto> ProjectedAsCollectionDto(
            this IEnumerable<ProgramacaoIndustria> items)
        {
            // A null input becomes an empty list, so `Any` is never called on null. A null element
            // inside the list still maps to `ProgramacaoIndustriaDtoNull` through
            // `ProjectedAsDto`.
            var list = items.ToListEmptyWhenNull();
            // `IEnumerable<T>` is covariant, so an empty sequence typed with the null-object class
            // fits the declared return type. It holds no elements, so no null-object instance is
            // ever produced on this branch.
            return list.Any()
                ? list.Select(ProjectedAsDto)
                : Enumerable.Empty<ProgramacaoIndustriaDtoNull>();
        }

        /// <summary>
        /// `idEmpresa` and `nomeUsuario` come from the caller, not from the DTO, so the rebuilt
        /// aggregate is stamped with the current company and user. Items and interruptions are
        /// rebuilt through their own `MorfarCollection` overloads before `Criar` is called.
        /// </summary>
        public static ProgramacaoIndustria Morfar(this ProgramacaoIndustriaDto dto, string idEmpresa, string nomeUsuario)
        {
            if (!dto.Is<ProgramacaoIndustriaDtoNull>())
                return ProgramacaoIndustriaFactory.Init()
                    .SetarId(dto.Id)
                    .SetarDescricao(dto.Descricao)
                    .SetarEmpresaReferencia(idEmpresa)
                    .SetarNomeUsuario(nomeUsuario)
                    .SetarDataHoraInicial(dto.DataHoraInicial)
                    .SetarDataHoraFinal(dto.DataHoraFinal)
                    .SetarIntervaloOrdens(dto.IntervaloOrdens)
                    .SetarItens(dto.Itens.MorfarCollection())
                    .SetarSequencial(dto.Sequencial)
                    .SetarInterrupcoes(dto.Interrupcoes.MorfarCollection())
                    .Criar();

            // This is reached when the DTO is the null-object type. Callers get null here instead
            // of an aggregate and must check for it before use.
            return null;
        }

        public static IEnumerable<ItemProgramacaoIndustriaDto> ProjectedAsCollectionDto(
            this IEnumerable<ItemProgramacaoIndustria> items)
        {
            var list = items.ToListEmptyWhenNull();
            // The `ProjectedAsDto` method group resolves to the overload for
            // `ItemProgramacaoIndustria` from the element type. Returning an empty sequence rather
            // than null keeps the DTO's `Itens` enumerable.
            return list.Any()
                ? list.Select(ProjectedAsDto)
                : Enumerable.Empty<ItemProgramacaoIndustriaDto>();
        }

        /// <summary>
        /// Expects a non-null item. Unlike the aggregate projection there is no null-object
        /// fallback, and member access on a null item throws `NullReferenceException`. `Tempo` is
        /// filled from the entity's `TempoString`, not from `OrdemProducaoTempo`.
        /// </summary>
        public static ItemProgramacaoIndustriaDto ProjectedAsDto(
            this ItemProgramacaoIndustria itemProgramacaoIndustria)
        {
            return new ItemProgramacaoIndustriaDto
            {
                OrdemProducaoReferencia = itemProgramacaoIndustria.OrdemProducaoReferencia.ToStringOrEmpty(),
                OrdemProducaoTempo = itemProgramacaoIndustria.OrdemProducaoTempo,
                OrdemProducaoDescricao = itemProgramacaoIndustria.OrdemProducaoDescricao.ToStringEmptyWhenNull(),
                Tempo = itemProgramacaoIndustria.TempoString.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<ItemProgramacaoIndustria> MorfarCollection(
            this IEnumerable<ItemProgramacaoIndustriaDto> items)
        {
            var list = items.ToListEmptyWhenNull();
            // Same null-to-empty handling as the projections. Each DTO is rebuilt with the item
            // `Morfar` overload below.
            return list.Any()
                ? list.Select(Morfar)
                : Enumerable.Empty<ItemProgramacaoIndustria>();
        }

        public static ItemProgramacaoIndustria Morfar(this ItemProgramacaoIndustriaDto dto)
        {
            // Only the three order fields are passed to the builder. The DTO's `Tempo` string is
            // not read, so it does not round-trip through this method.
            return ItemProgramacaoIndustria.Criar()
                .ComOrdemProducaoDescricao(dto.OrdemProducaoDescricao)
                .ComOrdemProducaoReferencia(dto.OrdemProducaoReferencia)
                .ComOrdemProducaoTempo(dto.OrdemProducaoTempo)
                .Build();
        }

        public static IEnumerable<InterrupcaoDto> ProjectedAsCollectionDto(
            this IEnumerable<Interrupcao> items)
        {
            var list = items.ToListEmptyWhenNull();
            // The method group resolves to the `Interrupcao` overload. A null or empty collection
            // yields an empty sequence.
            return list.Any()
                ? list.Select(ProjectedAsDto)
                : Enumerable.Empty<InterrupcaoDto>();
        }

        public static InterrupcaoDto ProjectedAsDto(
            this Interrupcao interrupcao)
        {
            // Optional-looking text fields, `Motivo` and `Duracao`, are turned into strings that
            // are empty when null, so the DTO never carries null there. The start and end times
            // are copied unchanged.
            return new InterrupcaoDto
            {
                DataHoraInicial = interrupcao.DataHoraInicial,
                DataHoraFinal = interrupcao.DataHoraFinal,
                Motivo = interrupcao.Motivo.ToStringEmptyWhenNull(),
                Duracao = interrupcao.Duracao.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<Interrupcao> MorfarCollection(
            this IEnumerable<InterrupcaoDto> items)
        {
            var list = items.ToListEmptyWhenNull();
            return list.Any()
                ? list.Select(Morfar)
                : Enumerable.Empty<Interrupcao>();
        }

        public static Interrupcao Morfar(this InterrupcaoDto dto)
        {
            // Only start, end and reason go to the builder. The DTO's `Duracao` is not read here,
            // so it does not round-trip through this method.
            return Interrupcao.Criar()
                .ComDataHoraInicial(dto.DataHoraInicial)
                .ComDataHoraFinal(dto.DataHoraFinal)
                .ComMotivo(dto.Motivo)
                .Build();
        }

        public static ImpressoProgramacaoDto ProjectedAsDto(this ImpressoProgramacao impressoProgramacao)
        {
            // The entity's `Itens` become `Ordens` in the print DTO, mapped through the
            // `ImpressoProgramacaoOrdemProducao` collection overload. `Id` becomes an empty string
            // when it holds its default value. `IntervaloOrdensTexto` is taken as
            // already-formatted text.
            return new ImpressoProgramacaoDto
            {
                Id = impressoProgramacao.Id.ToStringEmptyWhenDefault(),
                Descricao = impressoProgramacao.Descricao.ToStringEmptyWhenNull(),
                DataHoraInicial = impressoProgramacao.DataHoraInicial,
                DataHoraFinal = impressoProgramacao.DataHoraFinal,
                IntervaloOrdensTexto = impressoProgramacao.IntervaloOrdensTexto.ToStringEmptyWhenNull(),
                Ordens = impressoProgramacao.Itens.ProjectedAsCollectionDto(),
                Interrupcoes = impressoProgramacao.Interrupcoes.ProjectedAsCollectionDto()
            };
        }

        public static IEnumerable<ImpressoProgramacaoOrdemProducaoDto> ProjectedAsCollectionDto(
            this IEnumerable<ImpressoProgramacaoOrdemProducao> items)
        {
            var list = items.ToListEmptyWhenNull();
            // Empty or null order collections produce an empty sequence, so the print DTO always
            // has an enumerable `Ordens`.
            return list.Any()
                ? list.Select(ProjectedAsDto)
                : Enumerable.Empty<ImpressoProgramacaoOrdemProducaoDto>();
        }

        public static ImpressoProgramacaoOrdemProducaoDto ProjectedAsDto(
            this ImpressoProgramacaoOrdemProducao impressoProgramacaoOrdem)
        {
            // Both `DataHoraFinal` and `DataHoraFinalSemIntervalo` are copied as given, so any gap
            // between them comes from the entity. The order's `Itens` become `Etapas`. Both `Id`
            // and `IdProgramacao` become empty strings when they hold default values.
            return new ImpressoProgramacaoOrdemProducaoDto
            {
                Descricao = impressoProgramacaoOrdem.Descricao.ToStringEmptyWhenNull(),
                Quantidade = impressoProgramacaoOrdem.Quantidade,
                ProdutoProduzido = impressoProgramacaoOrdem.ProdutoProduzido.ToStringEmptyWhenNull(),
                DataHoraInicial = impressoProgramacaoOrdem.DataHoraInicial,
                DataHoraFinal = impressoProgramacaoOrdem.DataHoraFinal,
                DataHoraFinalSemIntervalo = impressoProgramacaoOrdem.DataHoraFinalSemIntervalo,
                Duracao = impressoProgramacaoOrdem.Duracao.ToStringEmptyWhenNull(),
                Etapas = impressoProgramacaoOrdem.Itens.ProjectedAsCollectionDto(),
                IdProgramacao = impressoProgramacaoOrdem.IdProgramacao.ToStringEmptyWhenDefault(),
                Id = impressoProgramacaoOrdem.Id.ToStringEmptyWhenDefault()
            };
        }

        public static IEnumerable<ImpressoProgramacaoEtapaProducaoDto> ProjectedAsCollectionDto(
            this IEnumerable<ImpressoProgramacaoEtapaProducao> items)
        {
            var list = items.ToListEmptyWhenNull();
            // Each stage is mapped with the `ImpressoProgramacaoEtapaProducao` overload, which in
            // turn maps its raw materials.
            return list.Any()
                ? list.Select(ProjectedAsDto)
                : Enumerable.Empty<ImpressoProgramacaoEtapaProducaoDto>();
        }

        public static ImpressoProgramacaoEtapaProducaoMateriaPrimaDto ProjectedAsDto(
            this ImpressoProgramacaoEtapaProducaoMateriaPrima impressoProgramacaoEtapaProducaoMateriaPrima)
        {
            // Required, available and missing quantities are copied without being recomputed. Any
            // relation between them, such as shortage being required minus available, has to hold
            // in the entity already.
            return new ImpressoProgramacaoEtapaProducaoMateriaPrimaDto
            {
                ProdutoReferencia = impressoProgramacaoEtapaProducaoMateriaPrima.ProdutoReferencia.ToStringEmptyWhenNull(),
                Descricao = impressoProgramacaoEtapaProducaoMateriaPrima.Descricao.ToStringEmptyWhenNull(),
                UnidadeMedida = impressoProgramacaoEtapaProducaoMateriaPrima.UnidadeMedida.ToStringEmptyWhenNull(),
                Quantidade = impressoProgramacaoEtapaProducaoMateriaPrima.Quantidade,
                QuantidadeNecessaria = impressoProgramacaoEtapaProducaoMateriaPrima.QuantidadeNecessaria,
                QuantidadeDisponivel = impressoProgramacaoEtapaProducaoMateriaPrima.QuantidadeDisponivel,
                QuantidadeFalta = impressoProgramacaoEtapaProducaoMateriaPrima.QuantidadeFalta,
                Localizacao = impressoProgramacaoEtapaProducaoMateriaPrima.Localizacao.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<ImpressoProgramacaoEtapaProducaoMateriaPrimaDto> ProjectedAsCollectionDto(
            this IEnumerable<ImpressoProgramacaoEtapaProducaoMateriaPrima> items)
        {
            var list = items.ToListEmptyWhenNull();
            // This is the deepest level of the print chain: schedule, then orders, then stages,
            // then raw materials. An empty or null list yields an empty sequence.
            return list.Any()
                ? list.Select(ProjectedAsDto)
                : Enumerable.Empty<ImpressoProgramacaoEtapaProducaoMateriaPrimaDto>();
        }

        public static ImpressoProgramacaoEtapaProducaoDto ProjectedAsDto(
            this ImpressoProgramacaoEtapaProducao impressoProgramacaoEtapa)
        {
            // `MateriasPrimas` resolves to the raw-material collection overload above. `Duracao`
            // is already text on the entity and becomes empty when null.
            return new ImpressoProgramacaoEtapaProducaoDto
            {
                Descricao = impressoProgramacaoEtapa.Descricao.ToStringEmptyWhenNull(),
                DataHoraInicial = impressoProgramacaoEtapa.DataHoraInicial,
                DataHoraFinal = impressoProgramacaoEtapa.DataHoraFinal,
                Duracao = impressoProgramacaoEtapa.Duracao.ToStringEmptyWhenNull(),
                MateriasPrimas = impressoProgramacaoEtapa.MateriasPrimas.ProjectedAsCollectionDto()
            };
        }
    }
}
