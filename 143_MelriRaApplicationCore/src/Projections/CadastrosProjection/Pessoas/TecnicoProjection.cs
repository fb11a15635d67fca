/*
 * Converts technicians between Tecnico and TecnicoDto. The forward path copies commission
 * percentage, commission base, region, the PIN and a projected Comissao, with Meta falling back to
 * MetaDtoNull. Morfar sends the same values back through the shared ColaboradorFactory.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Metas;
using MelriRa.Application.Main.Dto.Cadastros.Metas;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class TecnicoProjection
    {
        public static TecnicoDto ProjectedAsDto(this Tecnico tecnico)
        {
            if (HelperObject.IsNull(tecnico))
                return new TecnicoDtoNull();

            // Only Meta is null-guarded inline: a null Meta yields MetaDtoNull instead of calling
            // its projection.
            return new TecnicoDto()
            {
                PercentualComissao = tecnico.PercentualComissao,
                RegiaoAtuacao = tecnico.RegiaoAtuacao.ToStringEmptyWhenNull(),
                Pin = tecnico.Pin.ToStringEmptyWhenNull(),
                Comissao = tecnico.Comissao.ProjectedAsDto(),
                BaseCalculoComissao = tecnico.BaseCalculoComissao,
                Meta = tecnico.Meta?.ProjectedAsDto() ?? new MetaDtoNull()
            };
        }

        public static Tecnico Morfar(this TecnicoDto tecnicoDto)
        {
            if (HelperObject.Is<TecnicoDtoNull>(tecnicoDto))
                return null;

            // ColaboradorFactory is shared with VendedorProjection, and the type argument of
            // Criar<Tecnico> is what makes it build a Tecnico. Comissao and Meta are converted
            // back with their own Morfar extensions before being set.
            return FluentFactory<ColaboradorFactory>
                .Init()
                .SetarPercentualComissao(tecnicoDto.PercentualComissao)
                .SetarRegiaoAtuacao(tecnicoDto.RegiaoAtuacao)
                .SetarPin(tecnicoDto.Pin)
                .SetarTipoDeComissao(tecnicoDto.Comissao.Morfar())
                .SetarBaseCalculoComissao(tecnicoDto.BaseCalculoComissao)
                .SetarMeta(tecnicoDto.Meta.Morfar())
                .Criar<Tecnico>();
        }
    }
}
