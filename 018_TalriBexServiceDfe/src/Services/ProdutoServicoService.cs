/*
 * Builds the product and service list from the loaded fiscal documents and keeps it on the
 * instance for later calls. The overload that takes tax, unit and relation data checks the cached
 * list first; only when it is null does CarregarProdutosEServicos read purchase notes, NF-e, NFC-e
 * and CF-e from the XML context, flatten every item line with its document's issue date, and hand
 * those lines to a new ProdutoServicoLista for processing. Once the list is built, later calls
 * return it and ignore their arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;
using TalriBex.ServiceDfe.Objects.UnidadesMedidas;
using TalriBex.ServiceDfe.Services.Interfaces;
using TalriBex.Xml.Framework.Context;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;

namespace TalriBex.ServiceDfe.Services
{
    public class ProdutoServicoService : IProdutoServicoService
    {
        private readonly XmlDfeContext _xmlDfeContext;

        /// <summary>
        /// Null until CarregarProdutosEServicos runs; after that it is the cache shared by both
        /// overloads of ObterListaDeProdutosEServicos.
        /// </summary>
        private ProdutoServicoLista _produtoServicoLista;

        public ProdutoServicoService(XmlDfeContext xmlDfeContext)
        {
            _xmlDfeContext = xmlDfeContext;
        }

        /// <summary>
        /// Reads the cached list directly, so the overload that loads the data must already have
        /// run on this instance.
        /// </summary>
        public async Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosEServicos()
        {
            return await Task.FromResult(_produtoServicoLista.ProdutosServicos);
        }

        public async Task<IEnumerable<ProdutoServico>> ObterListaDeProdutosEServicos(
            IEnumerable<TributacaoFederal> tributacoesFederais,
            IEnumerable<TributacaoEstadual> tributacoesEstaduais, 
            ILookup<string,  UnidadeMedida> unidadesMedida, 
            IEnumerable<RelacaoProdutoServicoArquivo> relacoesProdutoServicoArquivo, 
            IEnumerable<ItemRelacaoProdutoFornecedorArquivo> relacoesProdutosFornecedorArquivo)
        {

            // A non-null list means the load already happened; the arguments of this call are not
            // used in that case.
            if (_produtoServicoLista.IsNotNull())
            {
                return await Task.FromResult(_produtoServicoLista.ProdutosServicos);
            }
            
            CarregarProdutosEServicos(tributacoesFederais, 
                tributacoesEstaduais, 
                unidadesMedida, 
                relacoesProdutoServicoArquivo, 
                relacoesProdutosFornecedorArquivo);

            return await Task.FromResult(_produtoServicoLista.ProdutosServicos);
        }

        /// <summary>
        /// Results are stored in _produtoServicoLista rather than returned, which is what the
        /// caller then reads.
        /// </summary>
        private void CarregarProdutosEServicos(IEnumerable<TributacaoFederal> tributacoesFederais,
            IEnumerable<TributacaoEstadual> tributacoesEstaduais,
            ILookup<string, UnidadeMedida> unidadesMedida,
            IEnumerable<RelacaoProdutoServicoArquivo> relacoesProdutoServicoArquivo,
            IEnumerable<ItemRelacaoProdutoFornecedorArquivo> relacoesProdutosFornecedorArquivo)
        {
            var notasDeCompra = _xmlDfeContext.ObterNotasDeCompra();
            var nfes = _xmlDfeContext.ObterNfes(true, true);
            var nfces = _xmlDfeContext.ObterNfces();
            var cfes = _xmlDfeContext.ObterCfes();

            // Each item is paired with its note's issue date so the date stays attached after
            // flattening; a note with three items yields three tuples with the same dhEmi.
            var detalhesNotasCompra = notasDeCompra
                .SelectMany(n => n.InfNFe.Det.Select(det => new Tuple<DateTime, Det>(n.InfNFe.Ide.dhEmi, det)))
                .ToList();
            var detalhesNfe = nfes
                .SelectMany(n => n.InfNFe.Det.Select(det => new Tuple<DateTime, Det>(n.InfNFe.Ide.dhEmi, det)))
                .ToList();
            var detalhesNfce = nfces
                .SelectMany(n => n.InfNFe.Det.Select(det => new Tuple<DateTime, Det>(n.InfNFe.Ide.dhEmi, det)))
                .ToList();
            // CF-e items use a different Det type and take their date from dEmi, so they are kept
            // in a separate list.
            var detalhesCfe = cfes
                .SelectMany(n => n.InfCFe.Det.Select(det => new Tuple<DateTime, MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.H01.Det>(n.InfCFe.Ide.dEmi, det)))
                .ToList();

            // The relation files go to the constructor, while the item lines, taxes, units and the
            // two context settings are passed to ProcessarProdutosServicos.
            _produtoServicoLista = new ProdutoServicoLista(relacoesProdutoServicoArquivo, relacoesProdutosFornecedorArquivo);

            _produtoServicoLista.ProcessarProdutosServicos(
                detalhesNotasCompra,
                detalhesNfe,
                detalhesNfce,
                detalhesCfe,
                tributacoesEstaduais,
                tributacoesFederais,
                unidadesMedida,
                _xmlDfeContext.UtilizarPrecoUltimaCompraNoPrecoDeCusto,
                _xmlDfeContext.UtilizarCodigoDeBarrasComoIdentificador);
        }
    }
}
