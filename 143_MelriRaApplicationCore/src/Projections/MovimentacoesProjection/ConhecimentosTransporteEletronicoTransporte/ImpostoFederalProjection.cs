/*
 * Converts the federal tax amounts (COFINS, CSLL, INSS, IR, PIS) between the ImpostoFederal domain
 * object and its DTO in both directions, copying the five values field for field.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class ImpostoFederalProjection
    {
        public static ImpostoFederalDto ProjectedAsDto(this ImpostoFederal obj)
        {
            if(!obj.IsNull())
            {
                return new ImpostoFederalDto()
                {
                    ValorCofins = obj.ValorCofins,
                    ValorCsll = obj.ValorCsll,
                    ValorInss = obj.ValorInss,
                    ValorIr = obj.ValorIr,
                    ValorPis = obj.ValorPis
                };
            }
            // A null entity yields a plain empty DTO, not a null-marker subclass. Morfar therefore
            // still builds an entity from that DTO.
            return new ImpostoFederalDto();
        }

        /// <summary>
        /// Expects a non-null dto, whose values go straight into the fluent builder.
        /// </summary>
        public static ImpostoFederal Morfar(this ImpostoFederalDto dto)
        {
            return ImpostoFederal.Criar()
                .ComValorCofins(dto.ValorCofins)
                .ComValorCsll(dto.ValorCsll)
                .ComValorInss(dto.ValorInss)
                .ComValorIr(dto.ValorIr)
                .ComValorPis(dto.ValorPis);
        }
    }
}
