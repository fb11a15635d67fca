/*
 * Converts the loading place of a full-load cargo into an InfLocalCarrega and returns null when
 * the loading data itself is null.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.ProdutoPredominante;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfLocalCarregaProjection
    {
        public static InfLocalCarrega MorfarInfLocalCarrega(this CargaLotacaoCarregamento carregamento)
        {
            // This runs as an extension method, so it is reached even when carregamento is null;
            // the IsNull check then skips the builder.
            if (!carregamento.IsNull())
            {
                return InfLocalCarrega
                    .Criar()
                    .ComCep(carregamento.Cep.ApenasNumeros())
                    .ComLatitude(carregamento.Latitude.IsEmptyUseNull())
                    .ComLongitude(carregamento.Longitude.IsEmptyUseNull());

            }
            return null;
        }
    }
}
