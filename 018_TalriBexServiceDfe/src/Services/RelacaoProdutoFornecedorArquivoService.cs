/*
 * Builds product-to-supplier relation rows either from the purchase invoices held by the XML
 * context or from a spreadsheet, and writes such rows back to a spreadsheet. The XML path turns
 * each invoice item into one row that carries the issuer's CNPJ and name and the item's code and
 * name, then keeps one row per CNPJ and code pair. Reading and exporting spreadsheets both go
 * through the shared ExcelContext.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;
using TalriBex.ServiceDfe.Services.Interfaces;
using TalriBex.Xml.Framework.Context;

namespace TalriBex.ServiceDfe.Services
{
    public class RelacaoProdutoFornecedorArquivoService : IRelacaoProdutoFornecedorArquivoService
    {
        #region Parâmetros
        
        private readonly XmlDfeContext _xmlDfeContext;
        private readonly ExcelContext _excelContext;
        
        #endregion
        
        #region Construtores
        
        public RelacaoProdutoFornecedorArquivoService(XmlDfeContext xmlDfeContext, ExcelContext excelContext)
        {
            _xmlDfeContext = xmlDfeContext;
            _excelContext = excelContext;
        }
        
        #endregion
        
        #region Assinaturas
        
        /// <summary>
        ///     Método para obter a relação de produto fornecedor.
        /// </summary>
        /// <returns></returns>
        public async Task<IEnumerable<ItemRelacaoProdutoFornecedorArquivo>> ObterRelacaoProdutoFornecedor()
        {
            // Each invoice's issuer is paired with every Det item, so an invoice with three items
            // yields three rows. The supplier code is cProd unless the context flag asks for the
            // barcode cEAN. Grouping on Cnpj plus CodigoFornecedor keeps the first row of each
            // pair. If two invoices from one issuer both list code A1, only the first one
            // enumerated keeps its product name. ToList runs the whole query on the caller's
            // thread before the already completed task is awaited.
            return (await Task.FromResult(
                    _xmlDfeContext.ObterNotasDeCompra()
                        .Select(nfe => new { nfe, emitente = nfe.InfNFe.Emit })
                        .Select(a => new { a, dets = a.nfe.InfNFe.Det })
                        .SelectMany(a => a.dets, (a, det) => new ItemRelacaoProdutoFornecedorArquivo
                        {
                            Cnpj = a.a.emitente.CNPJ.RetirarCaracterEspecial(),
                            CodigoFornecedor = !_xmlDfeContext.UtilizarCodigoDeBarrasComoIdentificador ? det.Prod.cProd : det.Prod.cEAN,
                            NomeProduto = det.Prod.xProd,
                            NomeFornecedor = a.a.emitente.xNome
                        })
                        .ToList()))
                .GroupBy(i => new {i.Cnpj, i.CodigoFornecedor})
                .Select(i => i.FirstOrDefault());
        }

        public Task<IEnumerable<ItemRelacaoProdutoFornecedorArquivo>> ObterRelacaoProdutoFornecedor(string diretorioArquivo)
        {
            // The spreadsheet is read synchronously and the result is wrapped in an already
            // completed task.
            return Task.FromResult(_excelContext.Obter<ItemRelacaoProdutoFornecedorArquivo>(diretorioArquivo));
        }

        public async Task ExportarRelacaoProdutoFornecedor(string diretorio, IEnumerable<ItemRelacaoProdutoFornecedorArquivo> relacoes)
        {
            // Task.Run moves the export onto the thread pool, so the caller can await it without
            // blocking on the write.
            await Task.Run(() =>
            {
                _excelContext.Exportar(diretorio, relacoes);
            });
        }

        #endregion

    }
}
