/*
 * Builds the ICMS group for tax situation code 90: own ICMS, ST, FCP, FCP ST, the fiscal benefit
 * code, deferral and effective FCP values, plus desoneration data from Class. Instanciar returns
 * null when Class is null or the code is not 90. Otherwise it loads the per-instance
 * ICMS90FacadeFactory and returns itself. Obter then builds the facade from that factory.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS90Strategy<TPercentual> : Strategy<TPercentual, IICMS90Facade> where TPercentual : IGrupoIcms90
    {
        readonly ICMS90FacadeFactory _facadeFactory = FluentFactory<ICMS90FacadeFactory>.Init();

        public ICMS90Strategy(object @class) : base(@class)
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IICMS90Facade> Instanciar()
        {
            // A null Class or any code other than 90 stops here with null.
            if (Class.IsNull() || !Class.SituacaoTributaria.Codigo.Equals(90))
                return null;

            // With a zero deferral percentage, the operation value and the deferred value are both
            // sent as 0, whatever Class holds. For example, PercentualDiferimento 0 with
            // ValorOperacao 100 sends 0, while 10 with 100 passes 100 through. The FCP base reuses
            // ValorBaseCalculo.
            _facadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo).SetarModalidadeBaseCalculo(Class.ModalidadeBaseCalculo.Codigo).SetarPercentualReducao(Class.PercentualReducaoBaseCalculo).SetarValorBaseCalculo(Class.ValorBaseCalculo).SetarPercentual(Class.PercentualIcms).SetarValor(Class.Valor).SetarModalidadeBaseCalculoST(Class.ModalidadeBaseCalculoSt.Codigo).SetarPercentualMVA(Class.PercentualMvaValido).SetarValorBaseCalculoST(Class.ValorBaseCalculoSt).SetarPercentualInterno(Class.PercentualInterno).SetarValorSt(Class.ValorSt).SetarValorBaseCalculoFCP(Class.ValorBaseCalculo).SetarPercentualFCP(Class.PercentualFundoCombatePobrezaInterno).SetarValorFCP(Class.ValorFundoCombatePobrezaInterno).SetarValorBaseCalculoFCPST(Class.ValorBaseCalculoFundoCombatePobrezaStInterno).SetarPercentualFCPST(Class.PercentualFundoCombatePobrezaStInterno).SetarValorFCPST(Class.ValorFundoCombatePobrezaStInterno).SetarPercentualReducaoBaseCalculoST(Class.PercentualReducaoBaseCalculoSt).SetarCodigoBeneficioFiscal(Class.CodigoBeneficioFiscal).SetarValorOperacao(Class.PercentualDiferimento.Equals(0) ? 0 : Class.ValorOperacao).SetarPercentualDIF(Class.PercentualDiferimento).SetarValorDIF(Class.PercentualDiferimento.Equals(0) ? 0 : Class.ValorDiferido).SetarPercentualFCPDiferimento(Class.PercentualFundoCombatePobrezaDiferimento).SetarValorFCPDiferimento(Class.ValorFundoCombatePobrezaDiferimento).SetarValorFCPEfetivo(Class.ValorFundoCombatePobrezaEfetivo);

            // The desoneration value, motive code and indicator are set together from the
            // IPercentualDesonerado view of Class.
            Class.ToDo<IPercentualDesonerado>(a => _facadeFactory.SetarValorIcmsDesonerado(a.ValorICMSDesonerado).SetarMotivoDesoneracaoIcms(a.MotivoDesoneracaoIcms.Codigo).SetarIndicadorDesoneracao(a.IndicadorDesoneracao));

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IICMS90Facade Obter()
        {
            // Builds the facade from the values Instanciar placed in the factory.
            return _facadeFactory.Criar();
        }
    }
}
