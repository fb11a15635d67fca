/*
 * Maps TipoTratamento entities to TipoTratamentoDto and back. A null entity becomes a
 * TipoTratamentoDtoNull, and Morfar turns that DTO back into null.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    using Application.Main.Dto.Cadastros.TiposTratamento;
    using Domain.Main.Aggregates.CadastrosAgg.TiposTratamento;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting;
    using System.Collections.Generic;
    using System.Linq;

    public static class TipoTratamentoProjection
    {
        public static TipoTratamentoDto ProjectedAsDto(this TipoTratamento observacaoDadoAdicional)
        {
            if (observacaoDadoAdicional.IsNull())
                return new TipoTratamentoDtoNull();

            var dto = new TipoTratamentoDto
            {
                Descricao = observacaoDadoAdicional.Descricao.ToStringEmptyWhenNull()
            };

            // The parameter named observacaoDadoAdicional holds a TipoTratamento. Its Descricao is
            // copied as an empty string when null, then the dto.ProjectedAsDto overload is applied
            // and its result is cast back to TipoTratamentoDto.
            return (TipoTratamentoDto)dto.ProjectedAsDto(observacaoDadoAdicional);
        }

        public static IEnumerable<TipoTratamentoDto> ProjectedAsCollectionDto(this IEnumerable<TipoTratamento> tiposTratamento)
        {
            var tiposTratamentoEmpty = tiposTratamento.ToListEmptyWhenNull();

            // Empty input returns an empty sequence typed as TipoTratamentoDtoNull. Otherwise the
            // elements are projected lazily.
            if (!tiposTratamentoEmpty.Any())
                return Enumerable.Empty<TipoTratamentoDtoNull>();

            return tiposTratamentoEmpty.Select(ProjectedAsDto);
        }

        public static TipoTratamento Morfar(this TipoTratamentoDto dto)
        {
            if (dto.Is<TipoTratamentoDtoNull>())
                return null;

            // Id, Versao, Ativo and Descricao are passed to the factory in that order before Criar
            // builds the entity.
            return FluentFactory<TipoTratamentoFactory>.Init()
                .SetarId(dto.Id)
                .SetarVersao(dto.Versao)
                .SetarAtivo(dto.Ativo)
                .SetarDescricao(dto.Descricao)
                .Criar();
        }
    }
}
