/*
 * Handles situation code 30, which carries only substitution fields and no own ICMS base or value.
 * Instanciar fills the factory with origin, St base mode, MVA, St base, internal rate, St value
 * and FCP St fields. It then adds relieved ICMS data through the IPercentualDesonerado callback.
 * Obter builds the IICMS30Facade from the filled factory.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS30Strategy<TPercentual> : Strategy<TPercentual, IICMS30Facade> where TPercentual : IGrupoIcms30
    {
        private readonly ICMS30FacadeFactory _icms30FacadeFactory = FluentFactory<ICMS30FacadeFactory>.Init();

        public ICMS30Strategy(object @class) : base(@class)
        {
        }

        #region IStrategy Members

        public override IStrategy<IICMS30Facade> Instanciar()
        {
            // A null source or a code other than 30 yields null.
            if (Class.IsNull() || !Class.SituacaoTributaria.Codigo.Equals(30)) return null;

            _icms30FacadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarModalidadeBaseCalculoSt(Class.ModalidadeBaseCalculoSt.Codigo)
                .SetarPercentualMVA(Class.PercentualMvaValido)
                .SetarValorBaseCalculoSt(Class.ValorBaseCalculoSt)
                .SetarPercentualInterno(Class.PercentualInterno)
                .SetarValorSt(Class.ValorSt)
                .SetarValorBaseCalculoFCPST(Class.ValorBaseCalculoFundoCombatePobrezaStInterno)
                .SetarPercentualFCPST(Class.PercentualFundoCombatePobrezaStInterno)
                .SetarValorFCPST(Class.ValorFundoCombatePobrezaStInterno);

            // The desoneration value, reason code and indicator are set only within this callback,
            // which receives the source typed as IPercentualDesonerado.
            Class.ToDo<IPercentualDesonerado>(a =>
            {
                _icms30FacadeFactory.SetarValorIcmsDesonerado(a.ValorICMSDesonerado)
                    .SetarMotivoDesoneracaoIcms(a.MotivoDesoneracaoIcms.Codigo)
                    .SetarIndicadorDesoneracao(a.IndicadorDesoneracao);
            });

            return this;
        }

        public override IICMS30Facade Obter()
        {
            return _icms30FacadeFactory.Criar();
        }

        #endregion
    }
}
