/*
 * Converts the regular IBS/CBS percentage between its domain entity and its DTO, in both
 * directions. Projection never yields null: a null entity becomes a PercentualRegularDtoNull, and
 * a null or empty sequence becomes an empty list. Morfar goes the other way and returns null for
 * the null-object DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria
{
    public static class PercentualRegularProjection
    {
        public static PercentualRegularDto ProjectedAsDto(this PercentualRegular percentual)
        {
            // The situation is turned into its CST form before it is projected, and the explicit
            // cast throws InvalidCastException if that projection yields another DTO type.
            if (!percentual.IsNull())
                return new PercentualRegularDto
                {
                    SituacaoTributariaRegularIbsCbs = (SituacaoTributariaReformaTributariaDto)percentual.SituacaoTributariaRegular.ToCSTIBSCBS().ProjectedAsDto(),
                    ClassificacaoTributariaRegularIbsCbs = percentual.ClassificacaoTributariaRegularIbsCbs.ProjectedAsDto(),
                    AliquotaIbsUf = percentual.AliquotaIbsUf,
                    AliquotaIbsMunicipio = percentual.AliquotaIbsMunicipio,
                    AliquotaCbs = percentual.AliquotaCbs
                };
            return new PercentualRegularDtoNull();
        }

        public static IEnumerable<PercentualRegularDto> ProjectedAsCollectionDto(this IEnumerable<PercentualRegular> percentuais)
        {
            var x = percentuais.ToListEmptyWhenNull();
            if (x.Any())
                return x.Select(ProjectedAsDto);
            return new List<PercentualRegularDtoNull>();
        }

        public static PercentualRegular Morfar(this PercentualRegularDto dto)
        {
            if (!dto.Is<PercentualRegularDtoNull>())
            {
                // Only the situation's Codigo travels back, so the situation DTO's other fields
                // are dropped, while the classification is rebuilt through its own Morfar.
                return PercentualRegular.Criar()
                    .ComSituacaoTributariaRegular(dto.SituacaoTributariaRegularIbsCbs.Codigo)
                    .ComClassificacaoTributariaRegularIbsCbs(dto.ClassificacaoTributariaRegularIbsCbs.Morfar())
                    .ComAliquotaCbs(dto.AliquotaCbs)
                    .ComAliquotaIbsUf(dto.AliquotaIbsUf)
                    .ComAliquotaIbsMunicipio(dto.AliquotaIbsMunicipio);
            }
            return null;
        }
    }
}
