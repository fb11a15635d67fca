/*
 * Maps the own-production/third-party indicator to a DTO and back. A null entity is projected as
 * IndicadorProducaoPropriaTerceiroDtoNull, and that null DTO subtype is morphed back into null, so
 * a missing indicator round-trips as missing.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;


namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class IndicadorProducaoPropriaTerceiroProjection
    {
        public static IndicadorProducaoPropriaTerceiroDto ProjectedAsDto(this IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro)
        {
            if (!indicadorProducaoPropriaTerceiro.IsNull())
            {
                return new IndicadorProducaoPropriaTerceiroDto()
                {
                    Descricao = indicadorProducaoPropriaTerceiro.Descricao,
                    Indicador = indicadorProducaoPropriaTerceiro.Indicador
                };
            }
            // Returning a DtoNull subtype instead of null is what lets Morfar detect the missing
            // case by its type.
            return new IndicadorProducaoPropriaTerceiroDtoNull();
        }

        public static IndicadorProducaoPropriaTerceiro Morfar(this IndicadorProducaoPropriaTerceiroDto indicadorProducaoPropriaTerceiro)
        {
            if (!indicadorProducaoPropriaTerceiro.Is<IndicadorProducaoPropriaTerceiroDtoNull>())
            {
                // The factory rebuilds the domain value from the Indicador code alone, so the
                // Descricao sent in the DTO is discarded.
                return FluentFactory<IndicadorProducaoPropriaTerceiroFactory>.Init().Criar(indicadorProducaoPropriaTerceiro.Indicador);
            }
            return null;
        }
    }
}
