/*
 * Converts FatorConversao entities to DTOs and back. ProjectedAsDto builds one DTO,
 * ProjectedAsCollectionDto maps a sequence through it, and Morfar rebuilds an entity from a DTO
 * through the fluent factory. A FatorConversaoDtoNull stands in for an entity that IsNull reports
 * as null, and Morfar returns null when given one.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
using MelriRa.Domain.Main.Aggregates;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class FatorConversaoProjection
    {
        public static FatorConversaoDto ProjectedAsDto(this FatorConversao fatorConversao)
        {
            return fatorConversao.IsNull()
                ? (FatorConversaoDto)new FatorConversaoDtoNull()
                : (FatorConversaoDto)EntityProjection.ProjectedAsDto(new FatorConversaoDto
                {
                    Descricao = fatorConversao.Descricao.ToStringEmptyWhenNull(),
                    Fator = fatorConversao.Fator,
                    Multiplicacao = fatorConversao.Is<Multiplicacao>(),
                    ToText = fatorConversao.ToString().ToStringEmptyWhenNull()
                }, fatorConversao);
        }

        public static IEnumerable<FatorConversaoDto> ProjectedAsCollectionDto(this IEnumerable<FatorConversao> fatoresConversao)
        {
            // The source is materialized once, so Any and Select read the same items. Select is
            // deferred, so every enumeration of the result projects fresh DTOs.
            var fatoresConversaoList = fatoresConversao.ToListEmptyWhenNull();
            // With no items the result is an empty List<FatorConversaoDtoNull>, which IEnumerable
            // covariance accepts as IEnumerable<FatorConversaoDto>.
            return fatoresConversaoList.Any() ? fatoresConversaoList.Select(ProjectedAsDto) : new List<FatorConversaoDtoNull>();
        }

        public static FatorConversao Morfar(this FatorConversaoDto fatorConversaoDto)
        {
            if (!fatorConversaoDto.Is<FatorConversaoDtoNull>())
                return FluentFactory<FatorConversaoFactory>.Init().SetarVersao(fatorConversaoDto.Versao)
                                                           .SetarDescricao(fatorConversaoDto.Descricao)
                                                           .SetarFator(fatorConversaoDto.Fator)
                                                           .SetarMultiplicacao(fatorConversaoDto.Multiplicacao)
                                                           .SetarAtivo(fatorConversaoDto.Ativo)
                                                           .SetarId(fatorConversaoDto.Id)
                                                           .Criar();

            return null;
        }
    }
}
