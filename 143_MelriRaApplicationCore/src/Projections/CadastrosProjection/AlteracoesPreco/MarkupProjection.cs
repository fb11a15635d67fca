/*
 * Maps a markup entity's tax, commission and fixed-cost percentages into a MarkupDto, and returns
 * a MarkupDtoNull when the entity is null, which is also what a caller gets after a failed as cast
 * to Markup.
 */
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AlteracoesPreco;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.AlteracoesPreco
{
    public static class MarkupProjection
    {
        public static MarkupDto ProjectedAsDto(this Markup markup)
        {
            if (!HelperObject.IsNull(markup))
            {
                return new MarkupDto
                {
                    PercentualImposto = markup.PercentualImposto,
                    PercentualComissao = markup.PercentualComissao,
                    PercentualCustoFixo = markup.PercentualCustoFixo
                };
            }
            return new MarkupDtoNull();
        }
    }
}
