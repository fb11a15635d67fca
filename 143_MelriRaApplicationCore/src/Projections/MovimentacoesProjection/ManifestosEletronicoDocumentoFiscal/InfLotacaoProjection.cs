/*
 * Builds the full-load block of the manifest by combining the loading and unloading converters,
 * and returns null when the cargo itself is null.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.ProdutoPredominante;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfLotacaoProjection
    {
        public static InfLotacao MorfarInfLotacao(this CargaLotacao cargaLotacao)
        {
            if (!cargaLotacao.IsNull())
            {
                return InfLotacao
                    .Criar()
                    .ComInfLocalCarrega(cargaLotacao.Carregamento.MorfarInfLocalCarrega())
                    .ComInfLocalDescarrega(cargaLotacao.Descarregamento.MorfarInfLocalDescarrega());
            }

            return null;
        }
    }
}
