/*
 * Does for NFe documents what the CTe projection does for CTe: each unloading document's access
 * key, second barcode, redelivery flag and transport units fill an InfNFe. The collection method
 * keeps only DocumentoFiscalDescarregamentoNfe instances.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfNFeMDFeProjection
    {
        #region Projections

        public static InfNFe Morfar(this DocumentoFiscalDescarregamento cte)
        {
            if (cte.IsNull())
                return null;

            return InfNFe.Criar()
                .ComchNFe(cte.ChaveAcesso)
                .ComSegCodBarra(cte.SegundoCodigoBarras.IsEmptyUseNull())
                .ComIndReentrega(cte.IndicadorReentrega ? "1" : null)
                .ComInfUnidTransp(cte.UnidadesTransporte.MorfarCollection());
        }

        #endregion

        #region Collections Projections

        public static List<InfNFe> MorfarInfNFeCollection(this IEnumerable<DocumentoFiscalDescarregamento> nfes)
        {
            // OfType also removes null elements. With no NFe documents the method returns null.
            // Select(Morfar) binds to this class's Morfar, so the result is a list of InfNFe.
            if (!nfes.OfType<DocumentoFiscalDescarregamentoNfe>().ToListEmptyWhenNull().Any())
                return null;

            return nfes.OfType<DocumentoFiscalDescarregamentoNfe>().Select(Morfar).ToList();
        }

        #endregion

    }
}
