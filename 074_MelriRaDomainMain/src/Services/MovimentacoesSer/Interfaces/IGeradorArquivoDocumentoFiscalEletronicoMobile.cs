/*
 * Declares file generation for mobile flows. Each method returns a string key/value pair built
 * from a fiscal document, an auxiliary sales document, a quote or a service-order document.
 */
using System.Collections.Generic;
using DevExpress.XtraPrinting;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces
{
    public interface IGeradorArquivoDocumentoFiscalEletronicoMobile
    {
        /// <summary>
        /// The DocumentoFiscal overloads take no Emitente. The overloads for the other document
        /// types each require one.
        /// </summary>
        KeyValuePair<string, string> GerarPdf(DocumentoFiscal documentoFiscal);
        KeyValuePair<string, string> GerarXml(DocumentoFiscal documentoFiscal);
        KeyValuePair<string, string> GerarBoletos(DocumentoFiscal documentoFiscal);
        /// <summary>
        /// Same input and return shape as GerarBoletos. The only difference is the 80mm in the
        /// name.
        /// </summary>
        KeyValuePair<string, string> GerarBoletos80mm(DocumentoFiscal documentoFiscal);
        KeyValuePair<string, string> GerarPdf(DocumentoAuxiliarVenda documentoAuxiliarVenda, Emitente emitente);
        KeyValuePair<string, string> GerarPdf(Orcamento orcamento, Emitente emitente);
        /// <summary>
        /// paginasAnexas defaults to null, matching ObterImpressaoBase64 in the service-order
        /// interface.
        /// </summary>
        KeyValuePair<string, string> GerarPdf(DocumentoAuxiliarVendaOrdemServico documentoAuxiliarVendaOrdemServico, Emitente emitente, PageList paginasAnexas = null);
    }
}
