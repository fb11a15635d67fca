using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class ItemDocumentoFiscalNormalEntradaCombustivelStrategy : ItemDocumentoFiscalNormalProdutoStrategy
    {
        /// <summary>
        /// Kept so Instanciar can read TipoDocumento; the base constructor also receives the same
        /// facade.
        /// </summary>
        readonly IConfiguracaoFacade _configuracaoFacade;

        public ItemDocumentoFiscalNormalEntradaCombustivelStrategy(object @class, 
                                                                   IConfiguracaoFacade configuracaoFacade,
                                                                   IEnumerable<IStrategy<IDetItemFacade>> itens)
            : base (@class, configuracaoFacade, itens)
        {
            _configuracaoFacade = configuracaoFacade;

            HelperObject.ToDo<IItemDocumentoFiscalEntradaCombustivel>(Class,
                (IItemDocumentoFiscalEntradaCombustivel a) => 
                {
                    TipoProdutoANP tipoCombustivel = null;
                        
                    // The cast has no type check, so a product that is not a
                    // DerivadoPetroleoHistorico throws InvalidCastException here, before any
                    // origin data is read.
                    tipoCombustivel = TipoProdutoANPValueObjectService.ObterPorCodigo(
                        ((DerivadoPetroleoHistorico)a.ProdutoServico).CodigoAnp);
                        
                    IList<origComb> origens = new List<origComb>();

                    // Null for a final-consumer recipient or a non-petroleum product; the ?. also
                    // yields null when OrigemUfCombustivel itself is null.
                    IEnumerable<UfCombustivel> ufsOrigemCombustivel =
                        Class.Destinatario.IndicadorOperacaoConsumidorFinal is ConsumidorFinal 
                        ? null
                        : a.ProdutoServico is DerivadoPetroleoHistorico
                          ? ((OrigemUfCombustivel)((DerivadoPetroleoHistorico)a.ProdutoServico).OrigemUfCombustivel)?.UfsOrigemCombustivel
                          : null;
                        
                    // On null the origens list stays empty but is still passed to the origin
                    // factory below.
                    if (ufsOrigemCombustivel != null)
                    {
                        foreach (var ufOrigemCombustivel in ufsOrigemCombustivel)
                        {
                            // Each UF entry becomes one origComb, with its percentage copied
                            // unchanged and no check here that the entries sum to 100.
                            var origem = new origComb
                            {
                                cUFOrig = ufOrigemCombustivel.CodigoUfOrigem,
                                indImport = ufOrigemCombustivel.IndicadorImportacao,
                                pOrig = ufOrigemCombustivel.PercentualOrigemUf
                            };
                            origens.Add(origem);
                        }
                    }
                    
                    IOrigCombFacade origCombFacade = FluentFactory<OrigCombFacadeFactory>.Init()
                        .SetarPOrig(origens)
                        .Criar();

                    // `as` gives null for non-GLP products, and ?? turns that into 0. A diesel
                    // item therefore gets 0 for all three GLP percentages.
                    var percentualGlp = 
                        ((decimal?)(
                            a.ProdutoServico as GlpHistorico)?
                            .PercentualGlp) ?? 0;

                    var percentualGlpNacional = 
                        ((decimal?)(
                            a.ProdutoServico as GlpHistorico)?
                            .PercentualGlpNacional) ?? 0;

                    var percentualGlpImportado = 
                        ((decimal?)(
                            a.ProdutoServico as GlpHistorico)?
                            .PercentualGlpImportado) ?? 0;

                    // Unlike the lines around it, this reads Class.ProdutoServico and Class's
                    // quantity, unit price and gross total rather than the lambda argument a. It
                    // becomes 0 when the product is not GLP.
                    var valorPartidaComMargem =
                        (((decimal?)(
                            Class.ProdutoServico as GlpHistorico)?
                                .ObterPrecoUnidadeTributavel(
                                    Class.Quantidade, 
                                    Class.PrecoUnitario,
                                    Class.TotalBruto)) ?? 0);

                    // 0 when the product is not a DerivadoPetroleoHistorico.
                    var percentualBioDiesel = 
                        ((decimal?)(
                            a.ProdutoServico as DerivadoPetroleoHistorico)?
                            .PercentualBioDiesel) ?? 0;

                    // The three GLP percentages go to the SetarPercentualGasNatural setters, and
                    // the GLP unit-price value goes to SetarValorPartida.
                    ProdFacadeFactory.SetarComb(
                            FluentFactory<CombFacadeFactory>
                            .Init()
                            .SetarCodigoAnp(tipoCombustivel.Codigo)
                            .SetarDescricaoAnp(tipoCombustivel.Descricao)
                            .SetarUfConsumo(a.UfConsumo)
                            .SetarOrigCom(origCombFacade)
                            .SetarPercentualGasNatural(percentualGlp)
                            .SetarPercentualGasNaturalNacional(percentualGlpNacional)
                            .SetarPercentualGasNaturalImportado(percentualGlpImportado)
                            .SetarValorPartida(valorPartidaComMargem)
                            .SetarPercentualBiodiesel(percentualBioDiesel)
                            .Criar()
                            );
                });
        }

        public override IStrategy<IDetItemFacade> Instanciar()
        {
            // Returns null unless the document type is Nfe and Class matches
            // ItemDocumentoFiscalEntradaCombustivel or
            // ItemDocumentoFiscalEntradaDigitadoCombustivel under IsExactlyObject. A matching NF-e
            // item returns this strategy.
            return (_configuracaoFacade.TipoDocumento != TipoDocumento.Nfe ||
                (!HelperObject.IsExactlyObject<ItemDocumentoFiscalEntradaCombustivel>(base.Class) &&
                !HelperObject.IsExactlyObject<ItemDocumentoFiscalEntradaDigitadoCombustivel>(base.Class))) ? 
                    (IStrategy<IDetItemFacade>)null : (IStrategy<IDetItemFacade>)this;
        }
    }
}
