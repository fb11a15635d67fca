/*
 * Converts the items of an imported NF-e (Det) into the system's document items and, for items not
 * yet linked to a registered product, into not-imported item records. The first MorfarCollection
 * derives a credit/debit flag from the note's finNFe and calls Morfar for each Det, which combines
 * the XML tax groups with the tax rules, operation and conversion factor from the supplier
 * relation. Morfar also builds a stock entry for products (lots, grade, fuel tanks) and computes
 * the item's net total. The second MorfarCollection only copies raw XML data, with lookups for
 * NCM, item type and supplier data relations, into ItemNaoImportadoNFe.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ImportacoesXmlNFe;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesDadosFornecedorEntrada;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RelacoesPisCofinsEntrada;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ImportacoesXmlNFe
{
    /// <summary>
    /// Stateless extension methods; every call works only on its arguments and the registry data
    /// they reference.
    /// </summary>
    public static class ItemProjection
    {
        /// <summary>
        /// Builds one entry item from an XML Det, preferring XML tax values and falling back to the
        /// supplier relation's registered taxes; when notaCreditoDebito is set, missing XML tax
        /// groups become neutral tributations instead of failing.
        /// </summary>
        public static IItem Morfar(this Det item, ItemRelacaoProdutoServicoEmpresaFornecedor itemRelacaoProdutoFornecedor, Pessoa empresa,
            IEnumerable<Tanque> tanques, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada, Configuracao configuracao, bool notaCreditoDebito)
        {
            // A null Det yields null, so the array returned by MorfarCollection can contain null
            // entries.
            if (item.IsNull()) return null;
            var produtoServicoEmpresa = itemRelacaoProdutoFornecedor.ProdutoServicoEmpresa;

            // Federal taxation comes from the supplier relation; without it the import stops with
            // an exception naming the product description.
            var tfNFe = itemRelacaoProdutoFornecedor.ObterTributacaoFederal();

            if (tfNFe.IsNull())
                throw new Exception($"Produto {produtoServicoEmpresa.ProdutoServico.Descricao} sem tributação federal indicada no cadastro");

            var ipi = tfNFe.TributacaoIpi.IpiEntrada;

            var pis = tfNFe.TributacaoPisCofins.PISEntrada;

            // PIS and COFINS are projected from the XML using the entry PIS/COFINS relation and
            // the product value; whether these or the registered ones are used is decided near the
            // end.
            var pisNFe = PisEntradaProjection.Morfar(item.Imposto.PIS, relacaoPisCofinsEntrada, item.Prod.vProd);

            var cofins = tfNFe.TributacaoPisCofins.COFINSEntrada;
            var cofinsNFe = CofinsEntradaProjection.Morfar(item.Imposto.COFINS, relacaoPisCofinsEntrada, item.Prod.vProd);

            // These flags are true only for credit/debit notes whose XML lacks the group; on
            // normal notes they stay false even when the group is absent.
            var ipiNull = notaCreditoDebito && item.Imposto.IPI.IsNull();
            var pisNull = notaCreditoDebito && item.Imposto.PIS.IsNull();
            var cofinsNull = notaCreditoDebito && item.Imposto.COFINS.IsNull();

            // Without an XML IPI group on a credit/debit note a neutral IPI is used; otherwise the
            // XML projection wins and the registered entry IPI is the fallback when it yields
            // null.
            var tributacaoIpi = ipiNull ? TributacaoOutras.CriarIpi(false) : IpiEntradaProjection.Morfar(item.Imposto.IPI, ipi) ?? ipi;

            IPercentualDigitado percentualTributacao = null;
            IISSDigitado issTributacao = null;

            var icmsStInterno = 0M;
            var valorFundoCombatePobrezaInterno = 0M;
            var icmsDesonerado = 0M;

            // ICMS is only read for products; for services percentualTributacao stays null and ISS
            // is used instead.
            if (produtoServicoEmpresa.Is<ProdutoEmpresa>())
            {
              // This first conversion, without the CST, serves only to read the ST value, the
              // internal poverty-fund ST value and the desonerated ICMS; it is replaced on the
              // next step.
              percentualTributacao = item.Imposto.ICMS.Morfar(itemRelacaoProdutoFornecedor.OperacaoFiscal);
              icmsStInterno = percentualTributacao.To<IPercentualSubstituicaoTributaria>()?.ValorSt ?? 0;
              valorFundoCombatePobrezaInterno = percentualTributacao.To<IPercentualSubstituicaoTributaria>()?.ValorFundoCombatePobrezaStInterno ?? 0;
              icmsDesonerado = percentualTributacao.To<IPercentualDesonerado>()?.ValorICMSDesonerado ?? 0;

              // The final ICMS tribution also takes the relation's CST into account.
              percentualTributacao = item.Imposto.ICMS.Morfar(itemRelacaoProdutoFornecedor.OperacaoFiscal, itemRelacaoProdutoFornecedor.SituacaoTributaria);

              // For credit/debit notes with no ICMS result, an ICMS is built from the operation Id
              // and the relation's CST, with 90 when no CST is set.
              if (notaCreditoDebito && percentualTributacao.IsNull())
                percentualTributacao = TributacaoOutras.CriarIcms(itemRelacaoProdutoFornecedor.OperacaoFiscal.Id.ToString(), itemRelacaoProdutoFornecedor.SituacaoTributaria?.Codigo ?? 90);
            }

            // IBS/CBS is projected for every item, whether product or service.
            var percentualReformaTributaria = item.Imposto.IBSCBS.Morfar(itemRelacaoProdutoFornecedor.OperacaoFiscal);

            if (produtoServicoEmpresa.Is<ServicoEmpresa>())
            {
              issTributacao = item.Imposto.ISSQN.Morfar(itemRelacaoProdutoFornecedor.OperacaoFiscal);
            }

            // Stays empty unless the product is a fuel linked to tanks.
            var tanquesCombustivelNFe = Enumerable.Empty<TanqueCombustivelDto>();

            IEstoque estoque = null;

            // Stock is built only for products; services keep estoque null.
            if (produtoServicoEmpresa.Is<ProdutoEmpresa>())
            {
                MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Estoque estoqueProdutoServicoEmpresa = ((MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa)produtoServicoEmpresa).Estoque;

                // The new stock object reuses the Id of the product's registered stock.
                var estoqueFactory = FluentFactory<EstoqueFactory>.Init().SetarId(estoqueProdutoServicoEmpresa.Id);

                if (produtoServicoEmpresa.ProdutoServico.To<Produto>().Is<Combustivel>())
                {
                    // Keeps only active tanks having some pump with a nozzle that references this
                    // product-company Id.
                    tanquesCombustivelNFe = tanques.Where(x => x.Ativo && x.Bombas.Any(bomba => bomba.Bicos.Any(bico => bico.ProdutoEmpresaReferencia == produtoServicoEmpresa.Id))).ProjectedAsCollectionTanqueCombustivelDto().ToListEmptyWhenNull();

                    // Quantities are set only when exactly one tank matches; with zero or several
                    // tanks neither the tank nor the stock factory gets a quantity.
                    if (tanquesCombustivelNFe.Count() == 1)
                    {
                        var tanqueCombustivelNFe = tanquesCombustivelNFe.FirstOrDefault();

                        tanqueCombustivelNFe.Quantidade = item.Prod.qCom;
                        // The converted quantity falls back to the raw commercial quantity when
                        // the relation has no conversion factor.
                        tanqueCombustivelNFe.QuantidadeAplicadoFatorConversao = itemRelacaoProdutoFornecedor.FatorConversao?.Calcular(item.Prod.qCom, 3) ?? item.Prod.qCom;
                        estoqueFactory.SetarQuantidade(item.Prod.qCom);
                    }
                }
                else
                {
                    estoqueFactory.SetarQuantidade(item.Prod.qCom);
                }

                // The stock kind checks are independent; for lot stock, lots come from the rastro
                // group when present and from the med group otherwise.
                if(estoqueProdutoServicoEmpresa is EstoqueLote)
                {
                    estoqueFactory.SetarTipo(TipoEstoque.Lote);
                    if (item.Prod.rastro.Any())
                    {
                        var rastros = new List<IItemEstoqueLote>();

                        foreach (var rastro in item.Prod.rastro)
                        {
                            // An existing lot is matched by both number and validity date; when
                            // none matches the lot Id is left empty.
                            var itemLote = ((EstoqueLote)estoqueProdutoServicoEmpresa.To<EstoqueLote>()).Lista.FirstOrDefault(x => x.To<IItemEstoqueLote>().Numero == rastro.nLote && x.To<IItemEstoqueLote>().DataValidade == rastro.dVal);
                            rastros.Add(FluentFactory<ItemEstoqueLoteFactory>.Init()
                                .SetarDataFabricacao(rastro.dFab)
                                .SetarDataValidade(rastro.dVal)
                                .SetarNumero(rastro.nLote)
                                .SetarQuantidade(rastro.qLote)
                                .SetarId(itemLote?.Id.ToString() ?? string.Empty)
                                .Criar());
                        }

                        // Rastro entries with the same manufacture date, validity, number and Id
                        // are merged with summed quantities; for example two entries of the same
                        // lot with 5 and 3 become one lot of 8.
                        foreach (var agrupamentoPorDataNumero in rastros.GroupBy(x => new { x.DataFabricacao, x.DataValidade, x.Numero, x.Id }, x => x, (key, itens) => FluentFactory<ItemEstoqueLoteFactory>.Init()
                                .SetarDataFabricacao(key.DataFabricacao)
                                .SetarDataValidade(key.DataValidade)
                                .SetarNumero(key.Numero)
                                .SetarQuantidade(itens.Sum(x => x.Quantidade))
                                .SetarId(key.Id.ToString())
                                .Criar()))
                        {
                            estoqueFactory.AdicionarLote(agrupamentoPorDataNumero);
                        }
                    }
                    else
                    {
                        foreach (var med in item.Prod.med)
                        {
                            // Medicine entries without a lot number are skipped.
                            if (!string.IsNullOrWhiteSpace(med.nLote))
                            {
                                // Here the existing lot is matched by number only, not by
                                // validity.
                                var itemLote = ((EstoqueLote)estoqueProdutoServicoEmpresa.To<EstoqueLote>()).Lista.FirstOrDefault(x => x.To<IItemEstoqueLote>().Numero == med.nLote);

                                estoqueFactory.AdicionarLote(FluentFactory<ItemEstoqueLoteFactory>.Init()
                                   .SetarDataFabricacao(med.dFab)
                                   .SetarDataValidade(med.dVal)
                                   .SetarNumero(med.nLote)
                                   .SetarQuantidade(med.qLote)
                                   .SetarId(itemLote?.Id.ToString() ?? string.Empty)
                                   .Criar());
                            }
                        }
                    }
                }

                if(estoqueProdutoServicoEmpresa is EstoqueSerial)
                {
                    estoqueFactory.SetarTipo(TipoEstoque.Serial);
                }

                if(estoqueProdutoServicoEmpresa is EstoqueGrade)
                {
                    estoqueFactory.SetarTipo(TipoEstoque.Grade);
                    // The grade cell is found by barcode equal to the XML cEAN; when none matches,
                    // no grade item is added and the stock carries no grade quantity.
                    var estoqueGrade = ((EstoqueGrade)estoqueProdutoServicoEmpresa.To<EstoqueGrade>()).Lista.OfType<IItemEstoqueGrade>().FirstOrDefault(x => x.CodigoBarras == item.Prod.cEAN);

                    if(estoqueGrade!= null)
                    {
                        var itemGrade = FluentFactory<ItemEstoqueGradeFactory>.Init()
                              .SetarId(estoqueGrade.Id)
                              .SetarBarras(estoqueGrade.CodigoBarras)
                              .SetarColuna(estoqueGrade.Coluna)
                              .SetarLinha(estoqueGrade.Linha)
                              .SetarQuantidade(item.Prod.qCom)
                              .Criar();
                        estoqueFactory.AdicionarGrade(itemGrade);
                    }
                }

                // Built after all setters so type, quantity, lots and grade end up in one stock
                // object.
                estoque = estoqueFactory.Criar();
            }

            // Início do código-fonte da rotina para definição da base de cálculo do item
            // Separa o valor de frete
            // Separa o valor de seguro
            // Separa o valor de outras despesas
            // Soma o valor do ipi
            // Retira o valor do desconto

            var ipiGrupo = tributacaoIpi.To<IGrupoIpiTributado>()?.Valor ?? 0M;
            // PIS ST and COFINS ST only join the total when their sum indicator equals 1.
            var pispst = item.Imposto.PISST != null && item.Imposto.PISST.indSomaPISST.Equals(1) ? item.Imposto.PISST.vPIS : 0M;
            var cofinsst = item.Imposto.COFINSST != null && item.Imposto.COFINSST.indSomaCOFINSST.Equals(1) ? item.Imposto.COFINSST.vCOFINS : 0M;

            // Example: vProd 100, vDesc 10, IPI 5, ST 8, poverty fund 1, other 2, insurance 1,
            // freight 3 and no PIS/COFINS ST give 110; when the ICMS has an IcmsPart group the ST
            // value is left out.
            var totalItem = (item.Prod.vProd - item.Prod.vDesc + ipiGrupo) + (item.Imposto.ICMS?.IcmsPart != null ? 0M : icmsStInterno) + valorFundoCombatePobrezaInterno + item.Prod.vOutro + item.Prod.vSeg + item.Prod.vFrete + pispst + cofinsst;

            // When the ICMS marks desoneration with indicator 1, the total is recomputed without
            // PIS/COFINS ST and minus the desonerated ICMS read on the first conversion; with the
            // example above and 4 desonerated the total is 106.
            if (percentualTributacao.To<IPercentualDesonerado>()?.IndicadorDesoneracao.Equals(1) == true)
                totalItem = (item.Prod.vProd - item.Prod.vDesc + ipiGrupo) + (item.Imposto.ICMS?.IcmsPart != null ? 0M : icmsStInterno) + valorFundoCombatePobrezaInterno + item.Prod.vOutro + item.Prod.vSeg + item.Prod.vFrete - icmsDesonerado;

            // int.TryParse leaves the code at 0 when there is no ISSQN group or the municipality
            // code is not numeric.
            int.TryParse(item.Imposto?.ISSQN?.cMunFG, out var codigoIbgeMunicipioOcorrencia);

            // The document item is marked as an entry movement and stamped with the local current
            // time; observation text is trimmed and empty when infAdProd is null.
            var itemDF = FluentFactory<ItemDocumentoFiscalFactory>.Init()
                .SetarMovimentoEntrada(true)
                .SetarProdutoServico(produtoServicoEmpresa.To<IProdutoServicoEmpresa>().ProdutoServico.MorfarProdutoServicoHistorico(produtoServicoEmpresa.PercentualComissao, produtoServicoEmpresa.To<ProdutoEmpresa>()?.Produto?.Marca, null, null, ((ProdutoEmpresaPersistencia)produtoServicoEmpresa.To<ProdutoEmpresa>())?.Localizacao))
                .SetarProdutoServicoEmpresaReferencia(produtoServicoEmpresa.Id)
                .SetarNCMNBS(produtoServicoEmpresa.NcmNbs)
                .SetarPesoBruto(produtoServicoEmpresa.To<ProdutoEmpresa>()?.Produto.PesoBruto ?? 0)
                .SetarPesoLiquido(produtoServicoEmpresa.To<ProdutoEmpresa>()?.Produto.PesoLiquido ?? 0)
                .SetarFatorConversao(itemRelacaoProdutoFornecedor.FatorConversao)
                .SetarOperacaoFiscal(itemRelacaoProdutoFornecedor.OperacaoFiscal)
                .SetarQuantidade(item.Prod.qCom)
                .SetarPrecoUnitario(item.Prod.vUnCom)
                .SetarObservacao(item.infAdProd.ToStringEmptyWhenNull().Trim())
                .SetarDescontoDigitado(item.Prod.vDesc)
                .SetarTotalBruto(item.Prod.vProd)
                .SetarTotalLiquido(totalItem)
                .SetarFrete(item.Prod.vFrete)
                .SetarSeguro(item.Prod.vSeg)
                .SetarIpi(tributacaoIpi)
                .SetarPercentual(percentualTributacao)
                .SetarPercentualReformaTributaria(percentualReformaTributaria)
                .SetarOutrasDespesasProporcional(item.Prod.vOutro)
                .SetarIss(issTributacao)
                .SetarCodigoIbgeMunicipioOcorrencia(codigoIbgeMunicipioOcorrencia)
                .SetarEstoque(estoque)
                .SetarDataHora(DateTime.Now);

            // The XML PIS is used only when it is not missing on a credit/debit note, the
            // configuration enables the PIS/COFINS relation and the projection returned a value;
            // otherwise the registered entry PIS applies.
            IPISCOFINS pisIncluirBaseCalculo = !pisNull && configuracao.Entrada.UtilizarRelacaoPisCofins.Valor && pisNFe.IsNotNull() ? pisNFe : pis;

            IPISCOFINS cofinsIncluirBaseCalculo = !cofinsNull && configuracao.Entrada.UtilizarRelacaoPisCofins.Valor && cofinsNFe.IsNotNull() ? cofinsNFe : cofins;

            // A credit/debit note without an XML PIS group always gets a neutral PIS, overriding
            // the choice above.
            if (pisNull)
                pisIncluirBaseCalculo = TributacaoOutras.CriarPisCofins(false);

            if (cofinsNull)
                cofinsIncluirBaseCalculo = TributacaoOutras.CriarPisCofins(false);

            // The ST value is passed separately for cost purposes, and the PIS/COFINS ST sum for
            // the total, besides being already inside the net total.
            return itemDF
                .SetarPis(pisIncluirBaseCalculo)
                .SetarCofins(cofinsIncluirBaseCalculo)
                .SetarCodigoEspecificadorSubstituicaoTributaria(item.Prod.CEST)
                .SetarCondicaoEspecial(produtoServicoEmpresa.CondicaoEspecial)
                .SetarTanquesCombustivel(tanquesCombustivelNFe.MorfarCollection())
                .SetarCodigoTributacaoMunicipio(produtoServicoEmpresa.To<ServicoEmpresa>()?.CodigoTributacaoMunicipio ?? string.Empty)
                .SetarEmpresa(empresa.ObterPessoaHistorico())
                .SetarDestinatario(itemRelacaoProdutoFornecedor.Fornecedor.ObterPessoaHistorico())

                .SetarValorStIncidirCusto(icmsStInterno)
                .SetarValorPisCofinsIncidirTotal(pispst + cofinsst)

                .Criar();
        }

        /// <summary>
        /// Builds the imported items of a note in XML order, resolving each one's supplier relation
        /// entry before calling Morfar.
        /// </summary>
        public static IItem[] MorfarCollection(this IEnumerable<Det> itens, ImportacaoXmlNFe importacaoXmlNFe, RelacaoPisCofinsEntrada relacaoPisCofinsEntrada, Configuracao configuracao, IEnumerable<RelacaoDadosFornecedorEntrada> relacoesDadosFornecedorEntrada)
        {
            var collection = new List<IItem>();
            // When the note's relation is not a product/service-company relation, every item gets
            // a null relation entry.
            var relacaoProdutoFornecedor = importacaoXmlNFe.RelacaoProdutoFornecedor as RelacaoProdutoServicoEmpresaFornecedor;

            // A missing note, infNFe or ide yields 0, which is not a credit/debit value.
            var finNfe = importacaoXmlNFe.NotaFiscalEletronica?.InfNFe?.Ide?.finNFe ?? 0;

            // finNFe 5 or 6 sets the notaCreditoDebito flag for every item of the note.
            var notaCreditoDebito = finNfe == 5 || finNfe == 6;

            foreach (var item in itens)
            {
                var itemRelacaoProdutoFornecedor = relacaoProdutoFornecedor?.ObterItem(item, relacoesDadosFornecedorEntrada);

                collection.Add(item.Morfar(itemRelacaoProdutoFornecedor, importacaoXmlNFe.Empresa,
                    importacaoXmlNFe.Tanques,  relacaoPisCofinsEntrada, configuracao, notaCreditoDebito));
            }

            return collection.ToArray();
        }

        /// <summary>
        /// Builds a not-imported item description for each Det; a null list yields an empty result,
        /// and nothing is saved here.
        /// </summary>
        public static IEnumerable<ItemNaoImportadoNFe> MorfarCollection(this IEnumerable<Det> itens, RelacaoProdutoFornecedor relacaoProdutoFornecedor, INCMNBSService ncmNbsService, Pessoa empresa, IEnumerable<RelacaoDadosFornecedorEntrada> relacoesDadosFornecedorEntrada)
        {
            // Select is lazy, so the NCM searches and relation lookups run each time the result is
            // enumerated.
            return itens.ToListEmptyWhenNull().Select(det => {

                // Supplier data relations are kept when both the CFOP and the ICMS CST/CSOSN match
                // the XML values.
                var relacoesDadosEntradaCollection = relacoesDadosFornecedorEntrada.Where(x => x.CfopFornecedor.Codigo.Equals(det.Prod?.CFOP) && x.SituacaoTributariaFornecedor.Codigo.Equals(det.Imposto.ICMS?.RetornarCstCsosn())).ToListEmptyWhenNull();
                var itemRelacaoProdutoFornecedor = (relacaoProdutoFornecedor as RelacaoProdutoServicoEmpresaFornecedor)?.ObterItem(det, relacoesDadosFornecedorEntrada);

                // Items with an ISSQN group get type code 9, others 0; the matching TipoItem is
                // looked up by that code.
                var tipoItem = det.Imposto.ISSQN != null ? 9 : 0;

                // The NCM is the first result of searching the XML NCM within the state of the
                // company's main national address.
                return FluentFactory<ItemNaoImportadoNFeFactory>.Init()
                .SetarCodigo(det.Prod.cProd)
                .SetarBarras(det.Prod.cEAN.ApenasNumeros())
                .SetarBarrasTributavel(det.Prod.cEANTrib.ApenasNumeros())
                .SetarDescricao(det.Prod.xProd)
                .SetarNcm(ncmNbsService.PesquisarNCMNBS(det.Prod.NCM, empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge, 1, 30).Lista.FirstOrDefault())
                .SetarUnidade(det.Prod.uCom)
                .SetarCfop(det.Prod.CFOP)
                .SetarCstCsosn(det.Imposto.ICMS.RetornarCstCsosn())
                .SetarCstPis(det.Imposto.PIS.RetornarCstPis())
                .SetarCstCofins(det.Imposto.COFINS.RetornarCofins())
                .SetarCstIpi(det.Imposto.IPI.RetornarIpi())
                .SetarOrigemMercadoria(det.Imposto.ICMS.RetornarOrigemMercadoria())
                .SetarUnidadeTributavel(det.Prod.uTrib)
                .SetarValorUnitario(det.Prod.vUnCom)
                .SetarTipoItem(ValueObjectService<TipoItem, TipoItemValueObjectRepository>.ValueObjectRepository.Dados.FirstOrDefault(x => x.Codigo == tipoItem)).SetarCest(det.Prod.CEST)
                .SetarItemRelacaoProdutoServicoEmpresaFornecedor(itemRelacaoProdutoFornecedor)
                .SetarQuantidade(det.Prod.qCom)
                .SetarCodigoAnp(det.Prod.comb?.cProdANP)
                .SetarPercentualGlp(det.Prod.comb?.pGLP)
                .SetarPercentualGlpNacional(det.Prod.comb?.pGNn)
                .SetarPercentualGlpImportado(det.Prod.comb?.pGNi)
                .SetarPercentualBioDiesel(det.Prod.comb?.pBio)
                .SetarLotes(det.Prod.rastro.MorfarCollection())
                .SetarMedicamento( det.Prod.med.FirstOrDefault().Morfar())

                .SetarRelacoesDadosFornecedorEntrda(relacoesDadosEntradaCollection)
                .Criar();
            });
        }
    }
}
