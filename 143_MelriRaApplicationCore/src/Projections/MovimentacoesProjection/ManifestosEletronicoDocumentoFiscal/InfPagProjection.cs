/*
 * Converts the payment entries of the domain manifest into InfPag objects by combining the
 * component, installment and bank converters. The same indicadorOperacaoTransporteAltoDesempenho
 * value is passed to every payment.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Pagamentos;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfPagProjection
    {
        public static InfPag Morfar(this PagamentoMdfe pagamento, bool indicadorOperacaoTransporteAltoDesempenho)
        {
            return InfPag
                .Criar()
                .ComNome(pagamento.Responsavel)
                .ComDocumento(pagamento.Documento, pagamento.Estrangeiro)
                .ComComponentes(pagamento.Componentes.Select(componente => componente.Morfar()).ToList())
                .ComValorContrato(pagamento.ValorContrato)
                .ComAVista(pagamento.AVista)
                .ComParcelas(pagamento.AVista ? null : pagamento.Parcelas.MorfarCollection())
                .ComIndicadorOperacaoTransporteAltoDesempenho(indicadorOperacaoTransporteAltoDesempenho)
                .ComBanco(pagamento.MorfarInfBanc());
        }

        public static List<InfPag> MorfarCollection(this IEnumerable<PagamentoMdfe> pagamentos, bool indicadorOperacaoTransporteAltoDesempenho)
        {
            // An empty payment sequence gives null instead of an empty list; otherwise the list is
            // built eagerly.
            if (!pagamentos.Any())
                return null;

            return pagamentos.Select(pagamento => pagamento.Morfar(indicadorOperacaoTransporteAltoDesempenho)).ToList();
        }
    }
}
