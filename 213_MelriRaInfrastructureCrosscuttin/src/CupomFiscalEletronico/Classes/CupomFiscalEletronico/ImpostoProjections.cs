/*
 * Builds an item's ImpostoDto by handing each tax group to its own ProjectedAsDto extension.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.M01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public static class ImpostoProjections
    {
        public static ImpostoDto ProjectedAsDto(this Imposto imposto)
        {
            return new ImpostoDto
            {
                ValorImpostoAproximado = imposto.vItem12741,
                ICMS = imposto.ICMS?.ProjectedAsDto(),
                ISSQN = imposto.ISSQN?.ProjectedAsDto(),
                PIS = imposto.PIS?.ProjectedAsDto(),
                COFINS = imposto.COFINS?.ProjectedAsDto(),
                PISST = imposto.PISST?.ProjectedAsDto(),
                COFINSST = imposto.COFINSST?.ProjectedAsDto()
            };
        }
    }
}
