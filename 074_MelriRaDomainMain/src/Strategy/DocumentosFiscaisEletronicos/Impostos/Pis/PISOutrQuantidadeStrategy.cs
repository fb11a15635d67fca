/*
 * Maps a PIS/COFINS group priced by quantity onto the same PIS Outr facade used by the percentage
 * strategy. It accepts the same "other operations" CST family, except that the generic
 * OutrasOperacoes type is absent from its list. Instanciar validates the wrapped object and its
 * CST, then loads the CST code, quantity sold, unit value and value into a per-instance factory.
 * Obter creates the facade from that factory, so it relies on Instanciar having returned this
 * strategy rather than null.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Pis
{
    /// <summary>
    /// The IGrupoPisCofinsOutrQuantidade constraint gives access to Quantidade, ValorUnidade and
    /// Valor on Class after the type test succeeds.
    /// </summary>
    public class PISOutrQuantidadeStrategy<TPISCOFINS> : Strategy<TPISCOFINS, IPISOutrFacade> where TPISCOFINS : IGrupoPisCofinsOutrQuantidade
    {
        /// <summary>
        /// Each strategy instance gets its own factory through this initialiser, and the factory
        /// holds the state passed from Instanciar to Obter.
        /// </summary>
        private readonly PISOutrFacadeFactory _pISOutrFacadeFactory = FluentFactory<PISOutrFacadeFactory>.Init();

        public PISOutrQuantidadeStrategy(object @class) : base(@class)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IPISOutrFacade> Instanciar()
        {
            // Since && is evaluated before ||, null results when Class is not a TPISCOFINS or its
            // CST is none of these 22 types. The leading test short-circuits, so CstPISCOFINS is
            // touched only after it passes. A CST of type OutrasOperacoes is rejected here but
            // accepted by the percentage strategy.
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
                !HelperObject.Is<OutrasOperacoesDeEntrada>(Class.CstPISCOFINS))
            {
                return null;
            }

            // Quantity sold and unit value take the place of the rate and calculation base used on
            // the percentage path, while CST code and value are set the same way.
            this._pISOutrFacadeFactory
                    .SetarCodigoCST(Class.CstPISCOFINS.Codigo)
                    .SetarQuantidadeVendida(Class.Quantidade)
                    .SetarValorUnidade(Class.ValorUnidade)
                    .SetarValor(Class.Valor);

            return this;
        }

        /// <summary>
        /// Creates the facade from whatever Instanciar loaded into this instance's factory.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IPISOutrFacade Obter()
            => this._pISOutrFacadeFactory.Criar();
    }
}
