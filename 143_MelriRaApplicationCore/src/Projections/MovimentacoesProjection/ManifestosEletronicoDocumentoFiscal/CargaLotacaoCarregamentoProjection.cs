/*
 * Converts a carregamento between its domain object and its DTO. A null domain object becomes an
 * empty DTO rather than null, and a DTO is turned back into a domain object through Criar followed
 * by the Com setters.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class CargaLotacaoCarregamentoProjection
    {
        public static CargaLotacaoCarregamentoDto ProjectedAsDto(this CargaLotacaoCarregamento carregamento)
        {
            // A null Cep is turned into an empty string in the DTO.
            if (!carregamento.IsNull())
            {
                return new CargaLotacaoCarregamentoDto
                {
                    Cep = carregamento.Cep.ToStringEmptyWhenNull(),
                    Latitude = carregamento.Latitude,
                    Longitude = carregamento.Longitude,
                };
            }

            return new CargaLotacaoCarregamentoDto();
        }

        public static CargaLotacaoCarregamento Morfar(this CargaLotacaoCarregamentoDto dto)
        {
            // Builds without checking for null, so dto must be non-null. The empty DTO from
            // ProjectedAsDto still yields a built object.
            return CargaLotacaoCarregamento
                .Criar()
                .ComCep(dto.Cep)
                .ComLatitude(dto.Latitude)
                .ComLongitude(dto.Longitude);
        }
    }
}
