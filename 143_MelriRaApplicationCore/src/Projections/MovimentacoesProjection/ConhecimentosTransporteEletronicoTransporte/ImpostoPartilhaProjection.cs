/*
 * Maps the ICMS interstate sharing values between ImpostoPartilha and its DTO. These cover the
 * base and ICMS amounts at the origin and destination UF plus the poverty-fund figures. A null
 * entity becomes an ImpostoPartilhaDtoNull, and that marker turns back into null. A round trip
 * therefore keeps "no sharing data" distinct from a sharing record whose values are all zero.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class ImpostoPartilhaProjection
    {
        public static ImpostoPartilhaDto ProjectedAsDto(this ImpostoPartilha impostoPartilha)
        {
            if(!impostoPartilha.IsNull())
            {
                return new ImpostoPartilhaDto()
                {
                    ValorBaseCalculoUFFim = impostoPartilha.ValorBaseCalculoUFFim,
                    ValorIcmsUFFim = impostoPartilha.ValorIcmsUFFim,
                    ValorIcmsUFInicio = impostoPartilha.ValorIcmsUFInicio,
                    PercentualFundoCombatePobreza = impostoPartilha.PercentualFundoCombatePobreza,
                    PercentualIcmsInterestadual = impostoPartilha.PercentualIcmsInterestadual,
                    PercentualIcmsInterno = impostoPartilha.PercentualIcmsInterno,
                    ValorFundoCombatePobreza = impostoPartilha.ValorFundoCombatePobreza
                };
            }
            // Returned instead of null so callers can use the result without a null check. Morfar
            // recognizes this type and maps it back to null.
            return new ImpostoPartilhaDtoNull();
        }

        public static ImpostoPartilha Morfar(this ImpostoPartilhaDto dto)
        {
            // Only the marker type is tested here. A plain ImpostoPartilhaDto whose values are all
            // defaults still builds an entity.
            if(!dto.Is<ImpostoPartilhaDtoNull>())
            {
                return ImpostoPartilha.Criar()
                    .ComValorBaseCalculoUFFim(dto.ValorBaseCalculoUFFim)
                    .ComValorIcmsUFFim(dto.ValorIcmsUFFim)
                    .ComValorIcmsUFInicio(dto.ValorIcmsUFInicio)
                    .ComPercentualFundoCombatePobreza(dto.PercentualFundoCombatePobreza)
                    .ComPercentualIcmsInterestadual(dto.PercentualIcmsInterestadual)
                    .ComPercentualIcmsInterno(dto.PercentualIcmsInterno)
                    .ComValorFundoCombatePobreza(dto.ValorFundoCombatePobreza)
                    .Build();
            }
            return null;
        }
    }
}
