/*
 * Fills the COFINS "Outr" group facade for items taxed by quantity, used only when the wrapped
 * object is a TPISCOFINS and its CST is one of the accepted situations. Instanciar checks the held
 * Class and, if it qualifies, copies CST code, quantity sold, unit value and total value into a
 * private factory, then returns this strategy. Obter then builds the facade from that factory.
 * Obter should follow an Instanciar call that returned non-null.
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
    /// The constraint to IGrupoPisCofinsOutrQuantidade is what exposes Quantidade, ValorUnidade and
    /// Valor on Class.
    /// </summary>
    public class COFINSOutrQuantidadeStrategy
        <TPISCOFINS> :
        Strategy<TPISCOFINS, ICOFINSOutrFacade>
        where TPISCOFINS :
        IGrupoPisCofinsOutrQuantidade
    {
        /// <summary>
        /// This factory is state held by the instance: Instanciar loads it and Obter reads it. A
        /// reused instance has its values overwritten on each successful Instanciar.
        /// </summary>
        private readonly COFINSOutrFacadeFactory _cOfinsOutrFacadeFactory = new COFINSOutrFacadeFactory();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<ICOFINSOutrFacade> Instanciar()
        {
            // Null tells the caller this strategy does not apply. That happens when Class is not a
            // TPISCOFINS, or when its CST matches none of the listed types, since the negated
            // checks are joined by && and one match is enough to proceed. Unlike the percentage
            // strategy, this list has no generic OutrasOperacoes entry, so that CST yields null
            // here.
            if (!Class.Is<TPISCOFINS>()
                ||
                (
                    !Class.CstPISCOFINS.Is<OutrasOperacoesDeSaida>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaTributadaNoMercadoInterno>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaNaoTributadaNoMercadoInterno>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaExclusivamenteAReceitaDeExportacao>
                        ()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaAReceitasTributadasENaoTributadasNoMercadoInterno>
                        ()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaAReceitasTributadasNoMercadoInternoEDeExportacao>
                        ()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaAReceitasNaoTributadasNoMercadoInternoEDeExportacao>
                        ()
                    &&
                    !Class.CstPISCOFINS.Is
                        <OperacaoComDireitoACreditoVinculadaAReceitasTributadasENaoTributadasNoMercadoInternoEDeExportacao>
                        ()
                    &&
                    !Class.CstPISCOFINS.Is
                        <CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaTributadaNoMercadoInterno>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaNaoTributadaNoMercadoInterno>
                        ()
                    &&
                    !Class.CstPISCOFINS.Is
                        <CreditoPresumidoOperacaoDeAquisicaoVinculadaExclusivamenteAReceitaDeExportacao>()
                    &&
                    !Class.CstPISCOFINS.Is
                        <CreditoPresumidoOperacaoDeAquisicaoVinculadaAReceitasTributadasENaoTributadasNoMercadoInterno>()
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
                )
            )
                return null;

            // CST code, quantity, unit value and total are copied as they are. Valor is not
            // computed from Quantidade times ValorUnidade, so 10 units at 2.5 still pass the
            // stored Valor unchanged.
            _cOfinsOutrFacadeFactory
                .SetarCodigoCST(Class.CstPISCOFINS.Codigo)
                .SetarQuantidadeVendida(Class.Quantidade)
                .SetarValorUnidade(Class.ValorUnidade)
                .SetarValor(Class.Valor);

            // Returning the strategy itself enables the chained call to Obter.
            return this;
        }

        /// <summary>
        /// Creates the facade from the values loaded by the most recent Instanciar.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ICOFINSOutrFacade Obter() => _cOfinsOutrFacadeFactory.Criar();
    }
}
