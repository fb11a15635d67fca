/*
 * Turns domain toll vouchers into the Disp entries of the road modal. Each entry carries the
 * supplier and payer documents, the purchase number, the value and the type code. The collection
 * version returns null rather than an empty list when there are no vouchers.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais.Rodoviarios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class DispMDFeProjection
    {
        public static Disp Morfar(this ValePedagio valePedagio)
        {
            return Disp
                    .Criar()
                    .ComCNPJForn(valePedagio.CnpjFornecedor.RemoveCaracteresAlfanumerico())
                    .ComDocumentoPg(valePedagio.DocumentoResponsavelPagamento.RemoveCaracteresAlfanumerico())
                    .ComnCompra(valePedagio.NumeroComprovanteCompra)
                    .ComvValePed(valePedagio.Valor)
                    .ComTipoValePedagioCodigo((int)valePedagio.TipoValePedagio);
        }

        public static List<Disp> MorfarCollection(this IEnumerable<ValePedagio> valesPedagio)
        {
            var collection = valesPedagio.ToListEmptyWhenNull();

            if (!collection.Any())
                return null;

            // ToList runs every Morfar call here, unlike the deferred Select used in the DTO
            // projections.
            return collection
                    .Select(Morfar)
                    .ToList();
        }
    }
}
