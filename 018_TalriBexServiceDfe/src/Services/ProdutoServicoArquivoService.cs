/*
 * Builds a product list from loaded NFC-e, NF-e and CF-e documents held by an XML context, and
 * reads and writes that list as spreadsheets through an Excel context. From the document item
 * lines it finds the highest numeric internal code, builds one deduplicated row per product with
 * its code, name and unit price, and looks up a cost price in purchase notes when a context
 * setting allows it. The async signatures wrap synchronous work: Task.FromResult computes on the
 * caller's thread, while only the export runs on a pool thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using TalriBex.ServiceDfe.Services.Interfaces;
using TalriBex.Xml.Framework.Context;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.H01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;

namespace TalriBex.ServiceDfe.Services
{    
    public class ProdutoServicoArquivoService : IProdutoServicoArquivoService
    {
        #region Propriedades
        /// <summary>
        /// Besides the documents, this context supplies the two flags that switch the identifier in
        /// the product list and turn cost-price lookup on or off.
        /// </summary>
        private readonly XmlDfeContext _xmlDfeContext;
        private readonly ExcelContext _excelContext;

        #endregion

        public ProdutoServicoArquivoService(XmlDfeContext xmlDfeContext, ExcelContext excelContext)
        {
            _xmlDfeContext = xmlDfeContext;
            _excelContext = excelContext;
        }

        #region Métodos Públicos
        /// <summary>
        /// Each document type is grouped by cProd first, so each code appears at most once per
        /// type, though it can still repeat across types before Max. Codes of 8 or more characters,
        /// or with any non-digit, are treated as barcodes or non-numeric and dropped: "00123"
        /// becomes 123, while "7891234567890" and "12A" are ignored.
        /// </summary>
        public async Task<long> ObterUltimoCodigoInterno()
        {
            //Obtém códigos do NFc-e
            List<string> codigosProdutoNfce = (from det in _xmlDfeContext.ObterNfces().SelectMany(n => n.InfNFe.Det)
                                               group det by det.Prod.cProd
                into detGroup
                                               select new { detItem = detGroup.FirstOrDefault() }).Select(a => a.detItem.Prod.cProd).ToList();

            //Obtém códigos do NF-e
            List<string> codigosProdutoNfe =
                (from det in _xmlDfeContext.ObterNfes(true, true).SelectMany(n => n.InfNFe.Det)
                    group det by det.Prod.cProd
                    into detGroup
                    select new { detItem = detGroup.FirstOrDefault() }).Select(a => a.detItem.Prod.cProd).ToList();

            //Obtém códigos do CF-e
            List<string> codigosProdutoCfe =
                (from det in _xmlDfeContext.ObterCfes().SelectMany(n => n.InfCFe.Det)
                    group det by det.Prod.cProd
                    into detGroup
                    select new { detItem = detGroup.FirstOrDefault() }).Select(a => a.detItem.Prod.cProd).ToList();

            //Unifica e remove aqueles que são códigos de barra
            List<long> codigosInternos = await Task.FromResult(codigosProdutoNfce.Concat(codigosProdutoNfe).Concat(codigosProdutoCfe)
                .Where(p => p.Length < 8 && p.All(char.IsDigit)).Select(p => Convert.ToInt64(p))
                .ToList());

            //Verifica se existe algum código e retorna o maior código. Caso não tenha nenhum retorna 0;
            return codigosInternos.Any() ? codigosInternos.Max() : 0;
        }

        /// <summary>
        /// The flag picks cProd or cEAN as the identifier, both for grouping and for CodigoInterno.
        /// Within each document type, only the first item line per identifier is kept, so its name
        /// and its unit price, rounded to 4 places, represent the product.
        /// </summary>
        public Task<List<RelacaoProdutoServicoArquivo>> ObterRelacaoProdutoServico()
        {
            //Obtém relação de produto e serviço do NFCe
            List<RelacaoProdutoServicoArquivo> nfceProdutoServico =
                ((from det in _xmlDfeContext.ObterNfces().ToList().SelectMany(n => n.InfNFe.Det).Select
                      (det => new
                          {
                              det,
                              identificador = !_xmlDfeContext.UtilizarCodigoDeBarrasComoIdentificador ? det.Prod.cProd : det.Prod.cEAN
                          })
                  group det.det by det.identificador
                  into detGroup
                  select new { detItem = detGroup.FirstOrDefault() }).Select(a => new RelacaoProdutoServicoArquivo
                  {
                      CodigoInterno = !_xmlDfeContext.UtilizarCodigoDeBarrasComoIdentificador ? a.detItem.Prod.cProd : a.detItem.Prod.cEAN,
                      NomeProduto = a.detItem.Prod.xProd,
                      PrecoVenda = Math.Round(a.detItem.Prod.vUnCom, 4)
                  })).ToList();

            //Obtém relação de produto e serviço do NFE
            List<RelacaoProdutoServicoArquivo> nfeProdutoServico =
                ((from det in _xmlDfeContext.ObterNfes(true, true).ToList().SelectMany(n => n.InfNFe.Det).Select
                    (det => new
                    {
                        det,
                        identificador = !_xmlDfeContext.UtilizarCodigoDeBarrasComoIdentificador ? det.Prod.cProd : det.Prod.cEAN
                    })
                  group det.det by det.identificador
                  into detGroup
                  select new { detItem = detGroup.FirstOrDefault() }).Select(a => new RelacaoProdutoServicoArquivo
                  {
                      CodigoInterno = !_xmlDfeContext.UtilizarCodigoDeBarrasComoIdentificador ? a.detItem.Prod.cProd : a.detItem.Prod.cEAN,
                      NomeProduto = a.detItem.Prod.xProd,
                      PrecoVenda = Math.Round(a.detItem.Prod.vUnCom, 4)
                  })).ToList();

            //Obtém relação de produto e serviço do CFe
            List<RelacaoProdutoServicoArquivo> cfeProdutoServico =
                ((from det in _xmlDfeContext.ObterCfes().ToList().SelectMany(n => n.InfCFe.Det).Select
                      (det => new
                          {
                              det,
                              identificador = !_xmlDfeContext.UtilizarCodigoDeBarrasComoIdentificador ? det.Prod.cProd : det.Prod.cEAN
                          })
                  group det.det by det.identificador
                  into detGroup
                  select new { detItem = detGroup.FirstOrDefault() }).Select(a => new RelacaoProdutoServicoArquivo
                  {
                      CodigoInterno = !_xmlDfeContext.UtilizarCodigoDeBarrasComoIdentificador ? a.detItem.Prod.cProd : a.detItem.Prod.cEAN,
                      NomeProduto = a.detItem.Prod.xProd,
                      PrecoVenda = Math.Round(a.detItem.Prod.vUnCom, 4)
                  })).ToList();


            // The final GroupBy on CodigoInterno keeps the first row per code in concatenation
            // order, so NFC-e rows win over NF-e rows, which win over CF-e rows. For example, code
            // "15" at 2.50 in an NFC-e and 2.70 in an NF-e yields 2.50.
            return Task.FromResult(nfceProdutoServico.Union(nfeProdutoServico).Union(cfeProdutoServico).GroupBy(r => r.CodigoInterno).Select(r => r.FirstOrDefault()).ToList());
        }

        /// <summary>
        /// The supplier code is matched against cProd on purchase-note item lines, and the first
        /// match in the order ObterNotasDeCompra returns is used. A disabled flag or no match both
        /// give 0, so callers cannot tell these cases apart. A found price is rounded to 4 places,
        /// e.g. 3.14159 becomes 3.1416.
        /// </summary>
        public decimal ObterPrecoCustoProdutoServico(string codigoFornecedor)
        {
            if (!_xmlDfeContext.UtilizarPrecoUltimaCompraNoPrecoDeCusto)
                return 0;

            //Procura o codigo do fornecedor nas NFE's de compra e pega o 1º
            decimal? precoCusto = _xmlDfeContext.ObterNotasDeCompra().SelectMany(n => from det in n.InfNFe.Det
                                                                                             select det).FirstOrDefault(f => f.Prod.cProd == codigoFornecedor)
                ?.Prod?.vUnCom;

            //Caso não tenha retorna 0(Zero) caso tenha retorna o preço
            return Math.Round(precoCusto ?? 0, 4);
        }

        /// <summary>
        /// Reading the spreadsheet runs synchronously inside the call, and the already-built result
        /// is wrapped in a completed task.
        /// </summary>
        public async Task<IEnumerable<RelacaoProdutoServicoArquivo>> ObterRelacaoProdutoServico(string diretorioArquivo)
        {
            return await Task.FromResult(_excelContext.Obter<RelacaoProdutoServicoArquivo>(diretorioArquivo));
        }

        /// <summary>
        /// The export runs on a thread-pool thread, and any exception it throws surfaces when the
        /// returned task is awaited.
        /// </summary>
        public async Task ExportarRelacaoProdutoServico(string diretorio, IEnumerable<RelacaoProdutoServicoArquivo> relacoes)
        {
            await Task.Run(() => _excelContext.Exportar(diretorio, relacoes));
        }
        #endregion
    }
}
