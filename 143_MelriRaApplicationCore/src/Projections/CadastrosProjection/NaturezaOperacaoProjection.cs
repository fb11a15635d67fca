/*
 * Maps operation-nature domain objects, seen through INaturezaOperacao, to NaturezaOperacaoDto and
 * back. ProjectedAsDto finds out what kind of object it has by testing which interfaces it
 * implements and stores the answers as flags. It then fills extra fields only for the concrete
 * kinds that carry them. The collection methods reuse ProjectedAsDto, and the Ativas variant drops
 * inactive items but can append the value currently in use so it stays available. Morfar goes the
 * other way through NaturezaOperacaoFactory, and a NaturezaOperacaoDtoNull maps back to null.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasOperacao;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class NaturezaOperacaoProjection
    {
        /// <summary>
        /// Each flag is a separate interface test, so one object can set more than one of
        /// IsEntrada, IsSaida, IsCompra and IsSngpc. A null input yields NaturezaOperacaoDtoNull
        /// without any of these initializers running.
        /// </summary>
        public static NaturezaOperacaoDto ProjectedAsDto(this INaturezaOperacao naturezaOperacao)
        {
            var naturezaOperacaoDto = (naturezaOperacao.IsNull() ? new NaturezaOperacaoDtoNull()
                                                                 : new NaturezaOperacaoDto
                                                                   {
                                                                       Descricao = naturezaOperacao.Descricao.ToStringEmptyWhenNull(),
                                                                       Codigo = naturezaOperacao.Codigo,
                                                                       IsEntrada = naturezaOperacao.Is<INaturezaOperacaoEntrada>(),
                                                                       IsSaida = naturezaOperacao.Is<INaturezaOperacaoSaida>(),
                                                                       IsCompra = naturezaOperacao.Is<INaturezaOperacaoCompra>(),
                                                                       IsSngpc = naturezaOperacao.Is<ITipoMotivoPerdaSngpc>(),
                                                                       TipoBaseNaturezaOperacao = naturezaOperacao.TipoBaseNaturezaOperacao
                                                                   });

            // The lambda only takes INaturezaOperacaoSaida objects. Their flag becomes true only
            // when the value equals SimNao.Sim, and any other kind leaves the DTO's default.
            naturezaOperacao.ToDo<INaturezaOperacaoSaida>(x => naturezaOperacaoDto.AdicionarObservacaoValorAproximadoImposto = x.AdicionarObservacaoValorAproximadoImposto == Infrastructure.Crosscutting.Enum.SimNao.Sim);
            // Ativo and the shared entity fields are read from NaturezaOperacaoBase, because
            // INaturezaOperacao does not expose them. EntityProjection works on the DTO already
            // held here, so its return value is not used.
            naturezaOperacao.ToDo<NaturezaOperacaoBase>(x =>
            {
                naturezaOperacaoDto.Ativo = x.Ativo;
                EntityProjection.ProjectedAsDto(naturezaOperacaoDto, x);
            });

            return naturezaOperacaoDto;
        }

        public static IEnumerable<NaturezaOperacaoDto> ProjectedAsCollectionDto(this IEnumerable<INaturezaOperacao> naturezasOperacao)
        {
            var naturezasOperacaoList = naturezasOperacao.ToListEmptyWhenNull();
            return (naturezasOperacaoList.Any() ? naturezasOperacaoList.Select(ProjectedAsDto)
                                                : Enumerable.Empty<NaturezaOperacaoDto>());
        }

        /// <summary>
        /// Items that are not NaturezaOperacaoBase have no Ativo to check and are kept through the
        /// ?? true fallback. ToList materializes the result so the in-use entry can be appended.
        /// </summary>
        public static IEnumerable<NaturezaOperacaoDto> ProjectedAsCollectionDtoAtivas(this IEnumerable<INaturezaOperacao> naturezasOperacao, NaturezaOperacaoDto naturezaEmUso = null)
        {
            var collectionDtoAtivas = naturezasOperacao.ToListEmptyWhenNull()
                                                       .Where(x => (x as NaturezaOperacaoBase)?.Ativo ?? true)
                                                       .ProjectedAsCollectionDto()
                                                       .ToList();
            // The value in use is appended at the end only when it is not null, not a null object,
            // and its Codigo matches none in the list. For example, active codes 5102 and 5405
            // with 5101 in use (inactive, so filtered out) give 5102, 5405, 5101. An empty list
            // always gets it added, because All is true when there are no items.
            if (naturezaEmUso.IsNotNull() && naturezaEmUso.IsNot<NaturezaOperacaoDtoNull>() && collectionDtoAtivas.All(x => x.Codigo != naturezaEmUso.Codigo))
                collectionDtoAtivas.Add(naturezaEmUso);

            return collectionDtoAtivas;
        }

        /// <summary>
        /// The null-object check comes first, so only real DTOs reach the factory. The factory
        /// receives the listed fields one by one before Criar builds the domain object.
        /// </summary>
        public static INaturezaOperacao Morfar(this NaturezaOperacaoDto naturezaOperacao)
        {
            return (naturezaOperacao.Is<NaturezaOperacaoDtoNull>() ? null
                                                                   : FluentFactory<NaturezaOperacaoFactory>.Init()
                                                                                                           .SetarId(naturezaOperacao.Id)
                                                                                                           .SetarDescricao(naturezaOperacao.Descricao)
                                                                                                           .SetarCodigo(naturezaOperacao.Codigo)
                                                                                                           .SetarEntrada(naturezaOperacao.IsEntrada)
                                                                                                           .SetarCompra(naturezaOperacao.IsCompra)
                                                                                                           .SetarAdicionarObservacaoValorAproximadoImposto(naturezaOperacao.AdicionarObservacaoValorAproximadoImposto)
                                                                                                           .SetarTipoBaseNaturezaOperacao(naturezaOperacao.TipoBaseNaturezaOperacao)
                                                                                                           .SetarAtivo(naturezaOperacao.Ativo)
                                                                                                           .Criar());
        }
    }
}
