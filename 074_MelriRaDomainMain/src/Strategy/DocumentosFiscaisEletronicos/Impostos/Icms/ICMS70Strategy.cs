using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS70Strategy<TPercentual> : Strategy<TPercentual, IICMS70Facade>
        where TPercentual : IGrupoIcms70
    {
        readonly ICMS70FacadeFactory _facadeFactory = FluentFactory<ICMS70FacadeFactory>.Init();

        public ICMS70Strategy(object @class) : base(@class)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IICMS70Facade> Instanciar()
        {
            // A null Class or a code other than 70 returns null without touching the factory.
            if (Class.IsNull() || !Class.SituacaoTributaria.Codigo.Equals(70))
                return null;

            // The FCP base takes the own ICMS base, ValorBaseCalculo, while the FCP ST base comes
            // from its own field.
            _facadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo).SetarModalidadeBaseCalculo(Class.ModalidadeBaseCalculo.Codigo).SetarPercentualReducao(Class.PercentualReducaoBaseCalculo).SetarValorBaseCalculo(Class.ValorBaseCalculo).SetarPercentual(Class.PercentualIcms).SetarValor(Class.Valor).SetarModalidadeBaseCalculoST(Class.ModalidadeBaseCalculoSt.Codigo).SetarPercentualMVA(Class.PercentualMvaValido).SetarValorBaseCalculoSt(Class.ValorBaseCalculoSt).SetarPercentualInterno(Class.PercentualInterno).SetarValorSt(Class.ValorSt).SetarValorBaseCalculoFCP(Class.ValorBaseCalculo).SetarPercentualFCP(Class.PercentualFundoCombatePobrezaInterno).SetarValorFCP(Class.ValorFundoCombatePobrezaInterno).SetarValorBaseCalculoFCPST(Class.ValorBaseCalculoFundoCombatePobrezaStInterno).SetarPercentualFCPST(Class.PercentualFundoCombatePobrezaStInterno).SetarValorFCPST(Class.ValorFundoCombatePobrezaStInterno).SetarPercentualReducaoBaseCalculoST(Class.PercentualReducaoBaseCalculoSt);

            Class.ToDo<IPercentualDesonerado>(a =>
            {
                // Without a desoneration motive, none of the value, the motive code or the
                // indicator is set, so the three are always set together or not at all.
                if (a.MotivoDesoneracaoIcms.IsNotNull())
                    _facadeFactory.SetarValorIcmsDesonerado(a.ValorICMSDesonerado).SetarMotivoDesoneracaoIcms(a.MotivoDesoneracaoIcms.Codigo).SetarIndicadorDesoneracao(a.IndicadorDesoneracao);
            });

            Class.ToDo<IPercentualDesoneradoSubstituicaoTributaria>(a =>
            {
                // The ST desoneration value and motive code are likewise set only when an ST
                // motive exists.
                if (a.MotivoDesoneracaoIcmsSt.IsNotNull())
                    _facadeFactory.SetarValorIcmsDesoneradoSubstituicaoTributaria(a.ValorICMSDesoneradoSt).SetarMotivoDesoneracaoIcmsSt(a.MotivoDesoneracaoIcmsSt.Codigo);
            });

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IICMS70Facade Obter()
        {
            // Returns the facade built from the required fields, plus any desoneration fields set
            // above.
            return _facadeFactory.Criar();
        }
    }
}
