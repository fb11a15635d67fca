using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.OrigensUfCombustivel;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public class ItemDocumentoFiscalNormalCombustivelStrategy : ItemDocumentoFiscalNormalProdutoStrategy
    {
        /// <summary>
        /// Read by Instanciar to compare the configured document type.
        /// </summary>
        private readonly IConfiguracaoFacade _configuracaoFacade;

        public ItemDocumentoFiscalNormalCombustivelStrategy(object @class, IConfiguracaoFacade configuracaoFacade, IEnumerable<IStrategy<IDetItemFacade>> itens)
            : base(@class, configuracaoFacade, itens)
        {
            _configuracaoFacade = configuracaoFacade;

            Class.ToDo<IItemDocumentoFiscalSaidaCombustivel>(a =>
            {
                // The destination must be a PessoaHistorico for this cast. The result drives two
                // separate choices: whether meter data is built and whether origin states are
                // collected.
                var consumidorFinal = ((PessoaHistorico)a.Destinatario).IndicadorOperacaoConsumidorFinal is ConsumidorFinal;

                IEncerranteFacade encerrante = null;
                // Meter data is built only for a final consumer, a product that is not
                // GlpHistorico, and CFOP 5656 or 5667. In every other case encerrante stays null
                // and null is what reaches SetarEncerranteAbastecimento.
                if (consumidorFinal &&
                    !HelperObject.Is<GlpHistorico>(a.ProdutoServico) &&
                    HelperBool.In(a.OperacaoFiscal.Cfop.Codigo, 5656, 5667))
                {
                    encerrante = EncerranteAbastecimentoFacadeFactory.Init()
                        .SetarNBicoDoAbastecimento(a.NumeroBico)
                        .SetarNBombaDoAbastecimento(a.NumeroBomba)
                        .SetarNTanqueDoAbastecimento(a.NumeroTanque.ToInt())
                        .SetarEncerranteInicial(a.EncerranteInicial)
                        .SetarEncerranteFinal(a.EncerranteFinal)
                        .Criar();
                }

                // The ANP code is read through the product viewed as DerivadoPetroleoHistorico.
                // The looked-up value object supplies both the code and the description set on the
                // comb group.
                var tipoProdutoAnp = TipoProdutoANPValueObjectService.ObterPorCodigo(
                    a.ProdutoServico
                        .To<DerivadoPetroleoHistorico>()
                        .CodigoAnp);

                var origcomList = new List<origComb>();
                IEnumerable<UfCombustivel> ufsOrigem = null;
                // Origin states are gathered only when the recipient is not a final consumer. For
                // a final consumer, ufsOrigem stays null and the list stays empty.
                if (!consumidorFinal)
                {
                    var derivado = a.ProdutoServico?.To<DerivadoPetroleoHistorico>();
                    ufsOrigem = derivado?.OrigemUfCombustivel?.UfsOrigemCombustivel;
                }

                // Because of the null-conditional chain, a missing derivative or origin record
                // also leaves the list empty. origComb is still built, just from an empty list.
                if (HelperObject.IsNotNull(ufsOrigem))
                {
                    // Each origin state becomes one origComb with its state code, import indicator
                    // and percentage.
                    foreach (var xuf in ufsOrigem)
                    {
                        origcomList.Add(
                            new origComb
                            {
                                cUFOrig = xuf.CodigoUfOrigem,
                                indImport = xuf.IndicadorImportacao,
                                pOrig = xuf.PercentualOrigemUf
                            });
                    }
                }

                var origCom = OrigCombFacadeFactory.Init().SetarPOrig(origcomList).Criar();

                // The three gas percentages and the partida value come from GlpHistorico and fall
                // back to zero when the product is not one. The biodiesel percentage falls back to
                // zero likewise. For example, a diesel item gets zero for all four GLP-based
                // values but keeps its own biodiesel percentage.
                ProdFacadeFactory
                    .SetarComb(CombFacadeFactory.Init()
                        .SetarCodigoAnp(tipoProdutoAnp.Codigo)
                        .SetarDescricaoAnp(tipoProdutoAnp.Descricao)
                        .SetarUfConsumo(a.UfConsumo)
                        .SetarEncerranteAbastecimento(encerrante)
                        .SetarOrigCom(origCom)
                        .SetarPercentualGasNatural(
                            a.ProdutoServico.To<GlpHistorico>() == null
                                ? decimal.Zero
                                : a.ProdutoServico.To<GlpHistorico>().PercentualGlp)
                        .SetarPercentualGasNaturalNacional(
                            a.ProdutoServico.To<GlpHistorico>() == null
                                ? decimal.Zero
                                : a.ProdutoServico.To<GlpHistorico>().PercentualGlpNacional)
                        .SetarPercentualGasNaturalImportado(
                            a.ProdutoServico.To<GlpHistorico>() == null
                                ? decimal.Zero
                                : a.ProdutoServico.To<GlpHistorico>().PercentualGlpImportado)
                        .SetarValorPartida(
                            a.ProdutoServico.To<GlpHistorico>() == null
                                ? decimal.Zero
                                : a.ProdutoServico.To<GlpHistorico>().ObterPrecoUnidadeTributavel(
                                    a.Quantidade,
                                    a.PrecoUnitario,
                                    a.TotalBruto))
                        .SetarPercentualBiodiesel(
                            a.ProdutoServico.To<DerivadoPetroleoHistorico>() == null
                                ? decimal.Zero
                                : a.ProdutoServico.To<DerivadoPetroleoHistorico>().PercentualBioDiesel)
                        .Criar());
            });
        }

        /// <summary>
        /// Assigns nothing, so _configuracaoFacade stays null.
        /// </summary>
        public ItemDocumentoFiscalNormalCombustivelStrategy()
        {
        }

        public override IStrategy<IDetItemFacade> Instanciar()
        {
            // The checks use exact type matches, so a subclass of either fuel item type yields
            // null. A null result means this strategy does not handle the item.
            return _configuracaoFacade.TipoDocumento ==
                   TipoDocumento.NFeNota &&
                   (Class.IsExactlyObject<ItemDocumentoFiscalSaidaCombustivel>() ||
                    Class.IsExactlyObject<ItemDocumentoFiscalSaidaCombustivelDigitado>())
                ? this
                : null;
        }
    }
}
