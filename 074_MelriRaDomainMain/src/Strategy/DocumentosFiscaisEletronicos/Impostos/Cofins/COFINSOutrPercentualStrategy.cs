/*
 * Fills the COFINS "Outr" group facade for items taxed by percentage, used only when the wrapped
 * object is a TPISCOFINS and its CST is one of the accepted situations. Instanciar checks the held
 * Class and, if it qualifies, copies CST code, percentage, calculation base and value into a
 * private factory, then returns this strategy. Obter then asks that factory to build the facade.
 * Obter relies on what Instanciar loaded, so it should be called only after Instanciar returned a
 * non-null result.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Cofins
{
    /// <summary>
    /// The constraint to IGrupoPisCofinsOutrPercentual is what makes Percentual, ValorBaseCalculo
    /// and Valor readable on Class below.
    /// </summary>
    public class COFINSOutrPercentualStrategy
        <TPISCOFINS> :
        Strategy<TPISCOFINS, ICOFINSOutrFacade>
        where TPISCOFINS :
        IGrupoPisCofinsOutrPercentual
    {
        /// <summary>
        /// Each strategy instance owns one factory that Instanciar writes and Obter reads. Reusing
        /// the same instance for another item overwrites these four values on the next successful
        /// Instanciar.
        /// </summary>
        private readonly COFINSOutrFacadeFactory _cOfinsOutrFacadeFactory = new COFINSOutrFacadeFactory();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<ICOFINSOutrFacade> Instanciar()
        {
            // Null means this strategy does not apply: either Class is not a TPISCOFINS, or its
            // CST matches none of the listed types. The check is a chain of negated Is calls
            // joined by &&, so any single match lets execution continue. The accepted set covers
            // other exit operations, credit-right and presumed-credit acquisitions, acquisitions
            // without credit, exempt, suspended, zero-rate or non-incident, other entry
            // operations, and the generic OutrasOperacoes.
            if (!Class.Is<TPISCOFINS>()
                ||
                (
                    !Class.CstPISCOFINS.Is
                        <OutrasOperacoesDeSaida>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaTributadaNoMercadoInterno>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaNaoTributadaNoMercadoInterno>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaDeExportacao>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaAReceitasTributadasENaoTributadasNoMercadoInterno>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaAReceitasTributadasNoMercadoInternoEDeExportacao>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaAReceitasNaoTributadasNoMercadoInternoEDeExportacao>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaAReceitasTributadasENaoTributadasNoMercadoInternoEDeExportacao>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaTributadaNoMercadoInterno>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaNaoTributadaNoMercadoInterno>
                        ()
                    &&
                    !Class.CstPISCOFINS.Is<CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaDeExportacao>
                        ()
                    &&
                    !Class.CstPISCOFINS.Is
                        <CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasENaoTributadasNoMercadoInterno>
                        ()
                    &&
                    !Class.CstPISCOFINS.Is
                        <CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasNoMercadoInternoEDeExportacao>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasNaoTributadasNoMercadoInternoEDeExportacao
                        >()
                    &&
                    !Class.CstPISCOFINS.Is
                        <CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasENaoTributadasNoMercadoInternoEDeExportacao
                        >()
                    &&
                    !Class.CstPISCOFINS.Is<CreditoPresumidoOutrasOperacoes>()
                    &&
                    !Class.CstPISCOFINS.Is<OperacaoDeAquisicaoSemDireitoACredito>()
                    &&
                    !Class.CstPISCOFINS.Is<OperacaoDeAquisicaoComIsencao>()
                    &&
                    !Class.CstPISCOFINS.Is<OperacaoDeAquisicaoComSuspensao>()
                    &&
                    !Class.CstPISCOFINS.Is<OperacaoDeAquisicaoAliquotaZero>()
                    &&
                    !Class.CstPISCOFINS.Is<OperacaoDeAquisicaoSemIncidenciaDaContribuicao>()
                    &&
                    !Class.CstPISCOFINS.Is<OutrasOperacoesDeEntrada>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.OutrasOperacoes
                        >()
                )
            )
                return null;

            // The values are copied as given and nothing is derived here. Valor is not recomputed
            // from Percentual and ValorBaseCalculo, so a base of 100 with 7.6 percent passes
            // whatever Valor the source holds. Each setter returns the factory, which is what
            // allows the chained calls.
            _cOfinsOutrFacadeFactory
                .SetarCodigoCST(Class.CstPISCOFINS.Codigo)
                .SetarPercentual(Class.Percentual)
                .SetarValorBaseCalculo(Class.ValorBaseCalculo)
                .SetarValor(Class.Valor);

            // Returning this instead of a facade lets the caller go on to call Obter on the same
            // object.
            return this;
        }

        /// <summary>
        /// Each call runs Criar on the factory loaded by the last Instanciar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ICOFINSOutrFacade Obter() => _cOfinsOutrFacadeFactory.Criar();
    }
}
