/*
 * Converts the unloading place of a full-load cargo into an InfLocalDescarrega and returns null
 * when the unloading data itself is null.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.ProdutoPredominante;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfLocalDescarregaProjection
    {
        public static InfLocalDescarrega MorfarInfLocalDescarrega(this CargaLotacaoDescarregamento descarregamento)
        {
            // This runs as an extension method, so it is reached even when descarregamento is
            // null; the IsNull check then skips the builder.
            if (!descarregamento.IsNull())
            {
                return InfLocalDescarrega
                    .Criar()
                    .ComCep(descarregamento.Cep.ApenasNumeros())
                    .ComLatitude(descarregamento.Latitude.IsEmptyUseNull())
                    .ComLongitude(descarregamento.Longitude.IsEmptyUseNull());

            }
            return null;
        }
    }
}
