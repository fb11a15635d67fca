/*
 * Adds the fuel section of a fiscal document item for fuel sale items, on top of the product
 * strategy it extends. The constructor reads the company's state code and the product's ANP code,
 * picks a fuel group for that state, and passes a built fuel facade to ProdFacadeFactory. This
 * setup runs at construction, before Instanciar is called. Instanciar then returns this instance
 * only for non-NFE documents whose item is one of the two fuel sale item types; otherwise it
 * returns null.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class ItemDocumentoFiscalConsumidorCombustivelStrategy : ItemDocumentoFiscalConsumidorProdutoStrategy
    {
        /// <summary>
        /// Kept from the constructor so Instanciar can check the document type.
        /// </summary>
        private readonly IConfiguracaoFacade _configuracaoFacade;

        public ItemDocumentoFiscalConsumidorCombustivelStrategy(object @class, IConfiguracaoFacade configuracaoFacade, IEnumerable<IStrategy<IDetItemFacade>> itens)
            : base(@class, configuracaoFacade, itens)
        {
            _configuracaoFacade = configuracaoFacade;
            
            // The lambda receives the item as ItemDocumentoFiscalSaidaCombustivel and fills the
            // fuel data from it.
            Class.ToDo<ItemDocumentoFiscalSaidaCombustivel>(a =>
            {
                // If the company, its main address, municipality or state is null, the state code
                // falls back to 0.
                var codigoUf = Class.To<IItem>().Empresa?.EnderecoPrincipal?.Municipio?.Uf?.CodigoIbge ?? 0;

                // The product is read as DerivadoPetroleoHistorico here, and its ANP code is used
                // to look up the ANP code and description that go into the facade.
                var codigoAnp = Class.To<IItem>().ProdutoServico.To<DerivadoPetroleoHistorico>().CodigoAnp;

                var tipoProdutoAnp = TipoProdutoANPValueObjectService.ObterPorCodigo(codigoAnp);

                // This flag is true only when the state code is 35. The ICMS branch uses it to
                // turn off the natural gas percentage tag.
                var isSaoPaulo = codigoUf == 35;

                // The state code picks the fuel group. Any group without a case below sets no fuel
                // data.
                var grupo = DocumentoFiscalConsumidorGrupoCombustivel.RetornarGrupoCombustivel(codigoUf);

                switch (grupo)
                {
                    case DocumentoFiscalConsumidorGrupoCombustivel.GrupoCombustivel.ICMS:
                        // The meter readings stay null unless the item refers to a fueling record.
                        IEncerranteFacade encerrante = null;

                        // Builds the nozzle, pump, tank and start and end meter readings from the
                        // item. An empty reference skips this, so the fuel facade is given null.
                        if (!string.IsNullOrEmpty(a.AbastecimentoReferencia))
                            encerrante = FluentFactory<EncerranteAbastecimentoFacadeFactory>
                                            .Init()
                                            .SetarNBicoDoAbastecimento(a.NumeroBico)
                                            .SetarNBombaDoAbastecimento(a.NumeroBomba)
                                            .SetarNTanqueDoAbastecimento(a.NumeroTanque.ToInt())
                                            .SetarEncerranteInicial(a.EncerranteInicial)
                                            .SetarEncerranteFinal(a.EncerranteFinal)
                                            .Criar();

                        // The gas percentages and the tax unit price come from GlpHistorico and
                        // fall back to 0 when the product is not that type. The biodiesel
                        // percentage falls back to 0 in the same way.
                        ProdFacadeFactory
                            .SetarComb(FluentFactory<CombFacadeFactory>
                                    .Init()
                                    .SetarNaoGerarTagPercentualGasNatural(isSaoPaulo) //Homologação SEFAZ - Sao Paulo
                                    .SetarCodigoAnp(tipoProdutoAnp.Codigo)
                                    .SetarDescricaoAnp(tipoProdutoAnp.Descricao)
                                    .SetarUfConsumo(a.UfConsumo)
                                    .SetarPercentualGasNatural(a.ProdutoServico.To<GlpHistorico>()?.PercentualGlp ?? 0)
                                    .SetarPercentualGasNaturalNacional(a.ProdutoServico.To<GlpHistorico>()?.PercentualGlpNacional ?? 0)
                                    .SetarPercentualGasNaturalImportado(a.ProdutoServico.To<GlpHistorico>()?.PercentualGlpImportado ?? 0)
                                    .SetarPercentualBiodiesel(a.ProdutoServico.To<DerivadoPetroleoHistorico>()?.PercentualBioDiesel ?? 0)
                                    .SetarValorPartida(a.ProdutoServico.To<GlpHistorico>()?.ObterPrecoUnidadeTributavel(Class.To<IItem>().Quantidade, Class.To<IItem>().PrecoUnitario, Class.To<IItem>().TotalBruto) ?? 0)
                                    .SetarEncerranteAbastecimento(encerrante)
                                    .Criar());
                        break;
                    // Same fields as the ICMS branch, but without the São Paulo tag flag and
                    // without meter readings.
                    case DocumentoFiscalConsumidorGrupoCombustivel.GrupoCombustivel.SOMENTE_ALIQ_ESPECIFICA_ICMS:
                        ProdFacadeFactory
                            .SetarComb(FluentFactory<CombFacadeFactory>
                                .Init()
                                .SetarCodigoAnp(tipoProdutoAnp.Codigo)
                                .SetarDescricaoAnp(tipoProdutoAnp.Descricao)
                                .SetarUfConsumo(a.UfConsumo)
                                .SetarPercentualGasNatural(a.ProdutoServico.To<GlpHistorico>()?.PercentualGlp ?? 0)
                                .SetarPercentualGasNaturalNacional(a.ProdutoServico.To<GlpHistorico>()?.PercentualGlpNacional ?? 0)
                                .SetarPercentualGasNaturalImportado(a.ProdutoServico.To<GlpHistorico>()?.PercentualGlpImportado ?? 0)
                                .SetarPercentualBiodiesel(a.ProdutoServico.To<DerivadoPetroleoHistorico>()?.PercentualBioDiesel ?? 0)
                                .SetarValorPartida(a.ProdutoServico.To<GlpHistorico>()?.ObterPrecoUnidadeTributavel(Class.To<IItem>().Quantidade, Class.To<IItem>().PrecoUnitario, Class.To<IItem>().TotalBruto) ?? 0)
                                .Criar());
                        break;
                }
            });
        }

        /// <summary>
        /// Returns null for NFE documents, and also for items that are neither fuel type, because
        /// &amp;&amp; binds tighter than ||. For example, a non-NFE document with an
        /// ItemDocumentoFiscalSaidaCombustivelNfce item gets this instance.
        /// </summary>
        public override IStrategy<IDetItemFacade> Instanciar()
            => _configuracaoFacade.TipoDocumento == Infrastructure.Crosscutting.Enum.TipoDocumento.NFE
               || !Class.Is<ItemDocumentoFiscalSaidaCombustivelNfce>() && !Class.Is<ItemDocumentoFiscalSaidaCombustivel>()
                ? null
                : this;
    }
}
