/*
 * Turns each installment of a manifest payment into an InfPrazo, copying its number, amount and
 * due date.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Pagamentos;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfPrazoProjection
    {
        public static InfPrazo Morfar(this ParcelaPagamentoMdfe parcela)
        {
            return InfPrazo
                .Criar()
                .ComParcela(parcela.Numero)
                .ComValor(parcela.Valor)
                .ComVencimento(parcela.Vencimento);
        }

        public static List<InfPrazo> MorfarCollection(this IEnumerable<ParcelaPagamentoMdfe> parcelas)
        {
            // An empty installment sequence yields null, which InfPagProjection passes on as the
            // parcel list; otherwise the list is built eagerly.
            if (!parcelas.Any())
                return null;

            return parcelas.Select(parcela => parcela.Morfar()).ToList();
        }
    }
}
