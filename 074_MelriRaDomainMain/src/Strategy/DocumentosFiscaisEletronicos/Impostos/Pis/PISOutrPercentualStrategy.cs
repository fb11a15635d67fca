/*
 * Maps a PIS/COFINS group priced by percentage onto a PIS Outr facade when its CST belongs to the
 * "other operations" family: exit codes, credit-bearing entries, presumed-credit entries,
 * acquisitions without credit, exempt, suspended, zero-rated or without incidence, and the generic
 * other-operations code. Instanciar validates the wrapped object and its CST, then loads the CST
 * code, rate, calculation base and value into a per-instance factory. Obter builds the facade from
 * that factory. When Instanciar returns null the factory is left unconfigured, so Obter belongs
 * only after a non-null result.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Pis
{
    /// <summary>
    /// The IGrupoPisCofinsOutrPercentual constraint is what lets Instanciar read Percentual,
    /// ValorBaseCalculo and Valor from Class once the type test has passed.
    /// </summary>
    public class PISOutrPercentualStrategy<TPISCOFINS> : Strategy<TPISCOFINS, IPISOutrFacade> where TPISCOFINS : IGrupoPisCofinsOutrPercentual
    {
        /// <summary>
        /// Created once per strategy instance by field initialisation, this factory carries the
        /// values from Instanciar to Obter.
        /// </summary>
        private readonly PISOutrFacadeFactory _pISOutrFacadeFactory = FluentFactory<PISOutrFacadeFactory>.Init();

        public PISOutrPercentualStrategy(object @class) : base(@class)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IPISOutrFacade> Instanciar()
        {
            // With && binding tighter than ||, the 23 CST checks form one group. Null is returned
            // if Class fails the TPISCOFINS test or if its CST is none of those types. Unlike the
            // quantity strategy, this list also accepts OutrasOperacoes.
            if (!HelperObject.Is<TPISCOFINS>(Class) ||
                !HelperObject.Is<OutrasOperacoesDeSaida>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaTributadaNoMercadoInterno>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaNaoTributadaNoMercadoInterno>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaDeExportacao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoComDireitoACreditoVinculadaAReceitasTributadasENaoTributadasNoMercadoInterno>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoComDireitoACreditoVinculadaAReceitasTributadasNoMercadoInternoEDeExportacao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoComDireitoACreditoVinculadaAReceitasNaoTributadasNoMercadoInternoEDeExportacao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoComDireitoACreditoVinculadaAReceitasTributadasENaoTributadasNoMercadoInternoEDeExportacao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaTributadaNoMercadoInterno>(Class.CstPISCOFINS) &&
                !HelperObject.Is<CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaNaoTributadaNoMercadoInterno>(Class.CstPISCOFINS) &&
                !HelperObject.Is<CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaDeExportacao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasENaoTributadasNoMercadoInterno>(Class.CstPISCOFINS) &&
                !HelperObject.Is<CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasNoMercadoInternoEDeExportacao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasNaoTributadasNoMercadoInternoEDeExportacao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasENaoTributadasNoMercadoInternoEDeExportacao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<CreditoPresumidoOutrasOperacoes>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoDeAquisicaoSemDireitoACredito>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoDeAquisicaoComIsencao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoDeAquisicaoComSuspensao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoDeAquisicaoAliquotaZero>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoDeAquisicaoSemIncidenciaDaContribuicao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OutrasOperacoesDeEntrada>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OutrasOperacoes>(Class.CstPISCOFINS))
            {
                return null;
            }

            // The setters are chained fluently on the factory. This percentage path supplies rate
            // and calculation base, while the quantity strategy supplies quantity sold and unit
            // value instead. CST code and value are set on both paths.
            this._pISOutrFacadeFactory
                    .SetarCodigoCST(Class.CstPISCOFINS.Codigo)
                    .SetarPercentual(Class.Percentual)
                    .SetarValorBaseCalculo(Class.ValorBaseCalculo)
                    .SetarValor(Class.Valor);

            return this;
        }

        /// <summary>
        /// Builds the facade from the values Instanciar stored in this instance's factory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IPISOutrFacade Obter()
            => this._pISOutrFacadeFactory.Criar();
    }
}
