/*
 * Maps a cardapio's Ifood settings to an IfoodDto and back, with a price table reference carried
 * by its Id. When there is no Ifood data, the usaIfood flag chooses between an empty IfoodDto and
 * the IfoodDtoNull placeholder, and Morfar turns that placeholder back into null.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Domain.Core;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Cardapios
{
    public static class IfoodProjection
    {
        public static IfoodDto ProjectedAsDto(this Ifood ifood, bool usaIfood)
        {
            if (ifood != null)
                return new IfoodDto
                {
                    ConsumoInterno = ifood.ConsumoInterno,
                    Delivery = ifood.Delivery,
                    Retirada = ifood.Retirada,
                    TabelaPreco = ifood.ObterTabelaPreco().ProjectedAsDto()
                };

            // The explicit cast gives both branches of the conditional the common type IfoodDto.
            return usaIfood ? (IfoodDto) new IfoodDto() : new IfoodDtoNull();
        }

        public static Ifood Morfar(this IfoodDto dto)
        {
            // Only the IfoodDtoNull placeholder maps to null; a plain empty IfoodDto still builds
            // an Ifood whose price table reference comes from HelperObjectId.TryParseReferencia on
            // dto.TabelaPreco.Id.
            return dto.Is<IfoodDtoNull>() 
                ? null 
                : Ifood.Criar()
                         .ComConsumoInterno(dto.ConsumoInterno)
                         .ComDelivery(dto.Delivery)
                         .ComRetirada(dto.Retirada)
                         .ComTabelaPrecoReferencia(HelperObjectId.TryParseReferencia(dto.TabelaPreco.Id));
        }
    }
}
