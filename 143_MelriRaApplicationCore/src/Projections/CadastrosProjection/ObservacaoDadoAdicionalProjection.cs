/*
 * Maps ObservacaoDadoAdicional entities, which carry a Descricao and a Conteudo, to
 * ObservacaoDadoAdicionalDto and back. An absent value is ObservacaoDadoAdicionalDtoNull on the
 * DTO side and null on the entity side, and each direction turns one into the other. Early returns
 * decide between the null object and a full mapping before any field is read.
 */
using System.Collections.Generic;
using System.Linq;

using MelriRa.Infrastructure.Crosscutting.Helper;

using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ObservacoesDadosAdicionais;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class ObservacaoDadoAdicionalProjection
    {
        public static ObservacaoDadoAdicionalDto ProjectedAsDto(this ObservacaoDadoAdicional observacaoDadoAdicional)
        {
            // Callers get a non-null DTO even when the entity is missing.
            if (observacaoDadoAdicional.IsNull())
                return new ObservacaoDadoAdicionalDtoNull();

            // Both text fields become empty strings when missing. The shared projection then adds
            // the entity's common data, and its result is cast back to ObservacaoDadoAdicionalDto.
            return (ObservacaoDadoAdicionalDto)EntityProjection.ProjectedAsDto(new ObservacaoDadoAdicionalDto
                                                                               {
                                                                                   Descricao = observacaoDadoAdicional.Descricao.ToStringEmptyWhenNull(),
                                                                                   Conteudo = observacaoDadoAdicional.Conteudo.ToStringEmptyWhenNull()
                                                                               },
                                                                               observacaoDadoAdicional);
        }

        /// <summary>
        /// A null or empty source returns early with an empty sequence, typed as the null-object
        /// DTO through covariance. Otherwise the result is a lazy Select that projects again on
        /// each enumeration.
        /// </summary>
        public static IEnumerable<ObservacaoDadoAdicionalDto> ProjectedAsCollectionDto(this IEnumerable<ObservacaoDadoAdicional> localizacoes)
        {
            var localizacoesList = localizacoes.ToListEmptyWhenNull();

            if (!localizacoesList.Any())
                return Enumerable.Empty<ObservacaoDadoAdicionalDtoNull>();

            return (localizacoesList.Select(ProjectedAsDto));
        }

        /// <summary>
        /// A null-object DTO maps to null. Any other DTO copies Id, Versao, Ativo, Descricao and
        /// Conteudo into the entity builder, and Build produces the entity.
        /// </summary>
        public static ObservacaoDadoAdicional Morfar(this ObservacaoDadoAdicionalDto dto)
        {
            return (dto.Is<ObservacaoDadoAdicionalDtoNull>()
                  ? null
                  : ObservacaoDadoAdicional.Criar().ComId(dto.Id)
                                           .ComVersao(dto.Versao)
                                           .ComAtivo(dto.Ativo)
                                           .ComDescricao(dto.Descricao)
                                           .ComConteudo(dto.Conteudo)
                                           .Build());
        }
    }
}
