/*
 * Converts the federal taxation aggregate to and from its DTO, handing the IPI and PIS/COFINS
 * parts to their own projection classes in both directions. Absence is expressed by the
 * TributacaoFederalDtoNull type rather than by null: a null entity projects to that DTO, and a DTO
 * of that type converts back to a null entity.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal;

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal
{
    public static class TributacaoFederalProjection
    {
        /// <summary>
        /// A null entity yields TributacaoFederalDtoNull. Otherwise Descricao is read through a
        /// cast to TributacaoFederalPersistencia, so an instance of any other type throws
        /// InvalidCastException. The built DTO is then passed, together with the entity cast to
        /// Entity, to EntityProjection.ProjectedAsDto.
        /// </summary>
        public static TributacaoFederalDto ProjectedAsDto(this MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.TributacaoFederal tributacaoFederal)
        {
            return tributacaoFederal.IsNull()
                ? (TributacaoFederalDto)
                    new TributacaoFederalDtoNull()
                    
                : EntityProjection.ProjectedAsDto(new TributacaoFederalDto
                {
                    Descricao = ((TributacaoFederalPersistencia)tributacaoFederal).Descricao,
                    TributacaoIpi = Projections.CadastrosProjection.TributacoesFederal.IsPI.TributacaoIPIProjection.ProjectedAsDto(tributacaoFederal.TributacaoIpi),
                    TributacaoPisCofins = Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS.TributacaoPISCOFINSProjection.ProjectedAsDto(tributacaoFederal.TributacaoPisCofins)
                },
                (MelriRa.Domain.Core.Entity)tributacaoFederal);
        }

        public static IEnumerable<TributacaoFederalDto> ProjectedAsCollectionDto(this IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.TributacaoFederal> tributacoesfederal)
        {
            // An empty list gives an empty List<TributacaoFederalDtoNull>, which fits the return
            // type through IEnumerable covariance. A non-empty list gives a deferred Select, so
            // ProjectedAsDto runs again each time the result is enumerated.
            var tributacoesFederalArrayList = tributacoesfederal.ToListEmptyWhenNull();

            return tributacoesFederalArrayList.Any()
                ? tributacoesFederalArrayList.Select(ProjectedAsDto)
                : new List<TributacaoFederalDtoNull>();
        }

        public static MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.TributacaoFederal Morfar(this TributacaoFederalDto tributacaoFederalDto)
        {
            // Only a DTO of the TributacaoFederalDtoNull type maps back to null. Any other DTO is
            // rebuilt through the fluent factory, with the PIS/COFINS and IPI parts converted by
            // their own Morfar methods before Criar is called.
            return tributacaoFederalDto.Is<TributacaoFederalDtoNull>()
                ? null
                : FluentFactory<TributacaoFederalFactory>.Init()
                                  .SetarId(tributacaoFederalDto.Id)
                                  .SetarAtivo(tributacaoFederalDto.Ativo)
                                  .SetarVersao(tributacaoFederalDto.Versao)
                                  .SetarDescricao(tributacaoFederalDto.Descricao)
                                  .SetarTributacaoPISCOFINS(MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesFederal.PsISCOFINS.TributacaoPISCOFINSProjection.Morfar(tributacaoFederalDto.TributacaoPisCofins))
                                  .SetarTributacaoIPI(Projections.CadastrosProjection.TributacoesFederal.IsPI.TributacaoIPIProjection.Morfar(tributacaoFederalDto.TributacaoIpi))
                                  .Criar();
        }
    }
}
