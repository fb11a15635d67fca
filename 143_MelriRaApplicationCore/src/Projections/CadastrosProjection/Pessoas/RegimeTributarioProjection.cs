/*
 * Maps a tax-regime entity to RegimeTributarioDto and rebuilds it from its code through
 * RegimeTributarioFactory.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class RegimeTributarioProjection
    {
        public static RegimeTributarioDto ProjectedAsDto(this RegimeTributario regimeTributario)
        {
            if (regimeTributario.IsNull())
                return new RegimeTributarioDtoNull();

            return new RegimeTributarioDto
            {
                Codigo = regimeTributario.Codigo,
                Descricao = regimeTributario.Descricao,
                IsRegimeNormal = regimeTributario.Is<RegimeNormal>() || regimeTributario.Is<ExcessoSublimiteReceitaBruta>(),
            };
        }

        public static RegimeTributario Morfar(this RegimeTributarioDto regimeTributarioDto)
        {
            // Codigo is the only DTO field read here; Descricao and IsRegimeNormal play no part in
            // rebuilding the entity.
            return
                FluentFactory<RegimeTributarioFactory>.Init()
                    .Criar(regimeTributarioDto.Codigo);
        }
    }
}
