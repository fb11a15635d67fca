/*
 * Converts a descarregamento between its domain object and its DTO. When the domain object is
 * null, the result is a new empty DTO instead of null. Going back, a DTO becomes a domain object
 * through Criar and the ComCep, ComLatitude and ComLongitude setters.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class CargaLotacaoDescarregamentoProjection
    {
        public static CargaLotacaoDescarregamentoDto ProjectedAsDto(this CargaLotacaoDescarregamento descarregamento)
        {
            // Copies latitude and longitude as they are, while a null Cep becomes an empty string.
            if (!descarregamento.IsNull())
            {
                return new CargaLotacaoDescarregamentoDto
                {
                    Cep = descarregamento.Cep.ToStringEmptyWhenNull(),
                    Latitude = descarregamento.Latitude,
                    Longitude = descarregamento.Longitude,
                };
            }

            return new CargaLotacaoDescarregamentoDto();
        }

        public static CargaLotacaoDescarregamento Morfar(this CargaLotacaoDescarregamentoDto dto)
        {
            // dto is read directly, so it must not be null.
            return CargaLotacaoDescarregamento
                .Criar()
                .ComCep(dto.Cep)
                .ComLatitude(dto.Latitude)
                .ComLongitude(dto.Longitude);
        }
    }
}
