/*
 * Turns unloading fiscal documents into InfCTe entries. Each document's access key, second
 * barcode, redelivery flag and transport units fill an InfCTe through the chained Com… builder
 * calls. The collection method keeps only the CTe-typed documents.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.IdentificacaoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfCTeMDFeProjection
    {
        #region Projections

        public static InfCTe Morfar(this DocumentoFiscalDescarregamento cte)
        {
            if (cte.IsNull())
                return null;

            return InfCTe.Criar()
                .ComchCTe(cte.ChaveAcesso)
                .ComSegCodBarra(cte.SegundoCodigoBarras.IsEmptyUseNull())
                .ComIndReentrega(cte.IndicadorReentrega ? "1" : null)
                .ComInfUnidTransp(cte.UnidadesTransporte.MorfarCollection());
        }

        #endregion

        #region Collections Projections

        public static List<InfCTe> MorfarInfCTeCollection(this IEnumerable<DocumentoFiscalDescarregamento> ctes)
        {
            // OfType drops null elements and any document that is not a
            // DocumentoFiscalDescarregamentoCte. If none remain, the method returns null instead
            // of an empty list. Select(Morfar) binds to this class's own Morfar, so the result is
            // a list of InfCTe.
            if (!ctes.OfType<DocumentoFiscalDescarregamentoCte>().ToListEmptyWhenNull().Any())
                return null;

            return ctes.OfType<DocumentoFiscalDescarregamentoCte>().Select(Morfar).ToList();
        }

        #endregion
    }
}
