/*
 * Builds the product and service list from the internal product relation. Each internal code is
 * matched against items from purchase notes, NF-e, NFC-e and CF-e. Purchase items are matched
 * through the supplier code mapping, and the other sources are matched by the item's product code
 * or its EAN, depending on a flag. The first source found, in the order NF-e, purchase, NFC-e,
 * CF-e, supplies the item data and decides where the prices come from. Dates, tax ids and unit ids
 * are attached, and products get sequential ids from 1 on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais;
using TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais;
using TalriBex.ServiceDfe.Objects.UnidadesMedidas;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;
using CfeDet = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.H01.Det;

namespace TalriBex.ServiceDfe.Objects.ProdutosEServicos
{
    public class ProdutoServicoLista
    {
        /// <summary>
        /// Filled only by ProcessarProdutosServicos, one entry per internal code processed, in the
        /// relation's order.
        /// </summary>
        public IList<ProdutoServico> ProdutosServicos { get; }

        /// <summary>
        /// Drives processing: its CodigoInterno values are the codes iterated, and it also supplies
        /// cost, sale price, quantity and grid flag.
        /// </summary>
        private readonly IEnumerable<RelacaoProdutoServicoArquivo> _relacaoProdutosServicos;

        /// <summary>
        /// Maps internal codes to supplier codes, which is the only way purchase-note items are
        /// tied to an internal product.
        /// </summary>
        private readonly IEnumerable<ItemRelacaoProdutoFornecedorArquivo> _relacaoProdutosFornecedor;

        public ProdutoServicoLista(IEnumerable<RelacaoProdutoServicoArquivo> relacaoProdutosServicos,
            IEnumerable<ItemRelacaoProdutoFornecedorArquivo> relacaoProdutosFornecedor)
        {
            _relacaoProdutosServicos = relacaoProdutosServicos;
            _relacaoProdutosFornecedor = relacaoProdutosFornecedor;
            ProdutosServicos = new List<ProdutoServico>();
        }

        /// <summary>
        /// Returns the latest of the three sale dates, and ties go to the earlier check, NF-e
        /// before NFC-e before CF-e. When only a CF-e match exists, the other two arrive as
        /// MinValue and the CF-e date is returned.
        /// </summary>
        private DateTime ObterDataUltimaVenda(DateTime dataUltimaVendaNfe, DateTime dataUltimaVendaNfce,
            DateTime dataUltimaVendaCfe)
        {
            if (dataUltimaVendaNfe >= dataUltimaVendaNfce && dataUltimaVendaNfe >= dataUltimaVendaCfe)
                return dataUltimaVendaNfe;

            if (dataUltimaVendaNfce >= dataUltimaVendaNfe && dataUltimaVendaNfce >= dataUltimaVendaCfe)
                return dataUltimaVendaNfce;

            if (dataUltimaVendaCfe >= dataUltimaVendaNfe && dataUltimaVendaCfe >= dataUltimaVendaNfce)
                return dataUltimaVendaCfe;

            return DateTime.MinValue;
        }

        /// <summary>
        /// Each tuple pairs a document date (Item1) with an item (Item2). When
        /// utilizarCodigoDeBarrasComoIdentificador is true, items match on cEAN instead of cProd,
        /// except in the last-purchase cost lookups below, which always use cProd.
        /// </summary>
        public void ProcessarProdutosServicos(IEnumerable<Tuple<DateTime, Det>> produtosServicosNotasDeCompra,
            IEnumerable<Tuple<DateTime, Det>> produtosServicosNfes, IEnumerable<Tuple<DateTime, Det>> produtosServicosNfces,
            IEnumerable<Tuple<DateTime, CfeDet>> produtosServicosCfes, IEnumerable<TributacaoEstadual> tributacoesEstaduais,
            IEnumerable<TributacaoFederal> tributacoesFederais, ILookup<string, UnidadeMedida> unidadesMedida,
            bool utilizarPrecoUltimaCompraNoPrecoDeCusto, bool utilizarCodigoDeBarrasComoIdentificador)
        {
            // Passed by ref to each ProdutoServico, so ids are 1, 2, 3 in the order the products
            // are created, and skipped codes consume no id.
            int id = 0;
            var codigosProdutos = _relacaoProdutosServicos.Select(r => r.CodigoInterno).ToList();
            
            foreach (var codigo in codigosProdutos)
            {
                ProdutoServico produtoServico = null;
                var relacaoProdutoFornecedor = _relacaoProdutosFornecedor.FirstOrDefault(r => r.CodigoInterno == codigo);

                // Purchase items are compared with the supplier's code for this internal code, not
                // with the internal code itself. With no supplier mapping, the right side is null.
                var produtoServicoNotaDeCompra = produtosServicosNotasDeCompra.FirstOrDefault(p =>
                    (utilizarCodigoDeBarrasComoIdentificador ? p.Item2.Prod.cEAN : p.Item2.Prod.cProd) == relacaoProdutoFornecedor?.CodigoFornecedor);

                var produtoServicoNfe = produtosServicosNfes.FirstOrDefault(p =>
                    (utilizarCodigoDeBarrasComoIdentificador ? p.Item2.Prod.cEAN : p.Item2.Prod.cProd) == codigo);

                var produtoServicoNfce = produtosServicosNfces.FirstOrDefault(p =>
                    (utilizarCodigoDeBarrasComoIdentificador ? p.Item2.Prod.cEAN : p.Item2.Prod.cProd) == codigo);

                var produtoServicoCfe = produtosServicosCfes.FirstOrDefault(p => 
                    (utilizarCodigoDeBarrasComoIdentificador ? p.Item2.Prod.cEAN : p.Item2.Prod.cProd) == codigo);

                // FirstOrDefault takes the first matching tuple, so these dates depend on the
                // input order. MinValue stands for "no match".
                var dataUltimaCompra = produtoServicoNotaDeCompra?.Item1 ?? DateTime.MinValue;
                var dataUltimaVendaNfe = produtoServicoNfe?.Item1 ?? DateTime.MinValue;
                var dataUltimaVendaNfce = produtoServicoNfce?.Item1 ?? DateTime.MinValue;
                var dataUltimaVendaCfe = produtoServicoCfe?.Item1 ?? DateTime.MinValue;
                var dataUltimaVenda = ObterDataUltimaVenda(dataUltimaVendaNfe, dataUltimaVendaNfce, dataUltimaVendaCfe);
                
                // Looked up by a code taken from this same relation, so a match is found for every
                // iterated code.
                var relacaoProdutoServico = _relacaoProdutosServicos.FirstOrDefault(r => r.CodigoInterno == codigo);
                // A state taxation entry can cover several codes, and the first one listing this
                // code is used.
                var tributacaoEstadual = tributacoesEstaduais.FirstOrDefault(t => t.CodigosProdutosServicos.Contains(codigo));
                var tributacaoFederal = tributacoesFederais.FirstOrDefault(t => t.CodigoProdutoServico == codigo);

                // Separando os códigos pois cada nota tem localização diferente dos dados de preço
                if (produtoServicoNfe != null)
                {
                    var prod = produtoServicoNfe.Item2.Prod;
                    // An ILookup returns an empty sequence for an unknown unit, so an unmatched
                    // unit gives id 0 instead of throwing.
                    var unidade = unidadesMedida[prod.uCom].FirstOrDefault();
                    
                    // For an NF-e match, the product code and the cost and sale prices come from
                    // the internal relation, not from the note.
                    produtoServico = new ProdutoServico(ref id, prod.cProd, prod.cEAN, prod.xProd, prod.NCM, prod.CEST,
                        unidade?.Id ?? 0, relacaoProdutoServico.PrecoCusto, relacaoProdutoServico.PrecoVenda,
                        tributacaoFederal?.Id ?? 0, tributacaoEstadual?.Id ?? 0, dataUltimaCompra, dataUltimaVenda,
                        relacaoProdutoServico?.Quantidade ?? decimal.Zero, relacaoProdutoServico?.Grade ?? false,
                        produtoServicoNfe.Item2.Imposto.ISSQN.IsNotNull());
                }
                else if (produtoServicoNotaDeCompra != null)
                {
                    var prod = produtoServicoNotaDeCompra.Item2.Prod;
                    var unidade = unidadesMedida[prod.uCom].FirstOrDefault();

                    // A purchase-only product without a supplier mapping is skipped entirely and
                    // is not added to the list.
                    if (relacaoProdutoFornecedor == null)
                        continue;

                    // For a purchase-only match, the internal code is kept as the product code,
                    // the note's unit value becomes the cost, and the sale price is zero.
                    produtoServico = new ProdutoServico(ref id, relacaoProdutoFornecedor.CodigoInterno, prod.cEAN, prod.xProd, prod.NCM, prod.CEST,
                        unidade?.Id ?? 0, prod.vUnCom, decimal.Zero, tributacaoFederal?.Id ?? 0, tributacaoEstadual?.Id ?? 0, dataUltimaCompra, dataUltimaVenda,
                        relacaoProdutoServico?.Quantidade ?? decimal.Zero, relacaoProdutoServico?.Grade ?? false,
                        produtoServicoNotaDeCompra.Item2.Imposto.ISSQN.IsNotNull());
                }
                else if (produtoServicoNfce != null)
                {
                    var prod = produtoServicoNfce.Item2.Prod;
                    var unidade = unidadesMedida[prod.uCom].FirstOrDefault();
                    
                    // For an NFC-e match, the sale price is the NFC-e unit value. The cost is the
                    // unit value of the last purchase line with the supplier code when the flag is
                    // set, and zero otherwise.
                    produtoServico = new ProdutoServico(ref id, prod.cProd, prod.cEAN, prod.xProd, prod.NCM, prod.CEST,
                        unidade?.Id ?? 0, utilizarPrecoUltimaCompraNoPrecoDeCusto ? produtosServicosNotasDeCompra.LastOrDefault(p => p.Item2.Prod.cProd == relacaoProdutoFornecedor?.CodigoFornecedor)?.Item2?.Prod?.vUnCom ?? decimal.Zero
                            : decimal.Zero, prod.vUnCom, tributacaoFederal?.Id ?? 0, tributacaoEstadual?.Id ?? 0, dataUltimaCompra, dataUltimaVenda,
                        relacaoProdutoServico?.Quantidade ?? decimal.Zero, relacaoProdutoServico?.Grade ?? false,
                        produtoServicoNfce.Item2.Imposto.ISSQN.IsNotNull());
                }
                else if (produtoServicoCfe != null)
                {
                    var prod = produtoServicoCfe.Item2.Prod;
                    var unidade = unidadesMedida[prod.uCom].FirstOrDefault();

                    // Same pricing rules as NFC-e, but the CF-e item's Cest is converted to text
                    // with ToString.
                    produtoServico = new ProdutoServico(ref id, prod.cProd, prod.cEAN, prod.xProd, prod.NCM, prod.Cest.ToString(),
                        unidade?.Id ?? 0, utilizarPrecoUltimaCompraNoPrecoDeCusto ? produtosServicosNotasDeCompra.LastOrDefault(p => p.Item2.Prod.cProd == relacaoProdutoFornecedor?.CodigoFornecedor)?.Item2?.Prod?.vUnCom ?? decimal.Zero
                            : decimal.Zero, prod.vUnCom, tributacaoFederal?.Id ?? 0, tributacaoEstadual?.Id ?? 0, dataUltimaCompra, dataUltimaVenda,
                        relacaoProdutoServico?.Quantidade ?? decimal.Zero, relacaoProdutoServico?.Grade ?? false,
                        produtoServicoCfe.Item2.Imposto.ISSQN.IsNotNull());
                }
                    
                ProdutosServicos.Add(produtoServico);
            }
        }
    }
}
