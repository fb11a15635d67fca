/*
 * Maps situation code 20, taxation with a reduced base, onto an IICMS20Facade. Instanciar loads
 * origin, base mode, reduction percentage, base, rate, value and FCP fields into the strategy's
 * factory. Through the IPercentualDesonerado callback it then adds the relieved ICMS value, its
 * reason code and its indicator. Obter builds the facade afterwards.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS20Strategy<TPercentual> : Strategy<TPercentual, IICMS20Facade> where TPercentual : IGrupoIcms20
    {
        private readonly ICMS20FacadeFactory _icms20FacadeFactory = FluentFactory<ICMS20FacadeFactory>.Init();

        public ICMS20Strategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IICMS20Facade> Instanciar()
        {
            // Returns null without touching the factory when Class is null or its code is not 20.
            if (Class.IsNull() || !Class.SituacaoTributaria.Codigo.Equals(20)) return null;

            _icms20FacadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarModalidadeBaseCalculo(Class.ModalidadeBaseCalculo.Codigo)
                .SetarPercentualReducao(Class.PercentualReducaoBaseCalculo)
                .SetarValorBaseCalculo(Class.ValorBaseCalculo)
                .SetarPercentual(Class.PercentualIcms)
                .SetarValor(Class.Valor)
                .SetarValorBaseCalculoFCP(Class.ValorBaseCalculo)
                .SetarPercentualFCP(Class.PercentualFundoCombatePobrezaInterno)
                .SetarValorFCP(Class.ValorFundoCombatePobrezaInterno);

            Class.ToDo<IPercentualDesonerado>(a =>
            {
                _icms20FacadeFactory.SetarValorIcmsDesonerado(a.ValorICMSDesonerado)
                    .SetarMotivoDesoneracaoIcms(a.MotivoDesoneracaoIcms.Codigo)
                    .SetarIndicadorDesoneracao(a.IndicadorDesoneracao);
            });
            return this;
        }

        public override IICMS20Facade Obter()
        {
            return _icms20FacadeFactory.Criar();
        }
    }
}
