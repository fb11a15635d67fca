/*
 * Builds the ICMS10 facade for situation code 10, the largest group here. Besides the own ICMS
 * fields, Instanciar loads the St base mode, MVA, St base, internal rate and St value, plus FCP
 * and FCP St base, rate and value, into one factory. Obter then builds the facade from that
 * factory, so the two calls must come in that order.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMS10Strategy<TPercentual> : Strategy<TPercentual, IICMS10Facade> where TPercentual : IGrupoIcms10
    {
        public ICMS10Strategy(object @class) : base(@class)
        {
        }

        #region Proprieties

        /// <summary>
        /// Protected rather than private, so a subclass can add values to the same factory before
        /// Obter runs.
        /// </summary>
        protected readonly ICMS10FacadeFactory Icms10FacadeFactory = FluentFactory<ICMS10FacadeFactory>.Init();

        #endregion
        
        #region IStrategy Members

        public override IStrategy<IICMS10Facade> Instanciar()
        {
            // A null source or any code other than 10 gives null and leaves the factory untouched.
            if (Class.IsNull() || !Class.SituacaoTributaria.Codigo.Equals(10)) return null;

            Icms10FacadeFactory.SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarModalidadeBaseCalculo(Class.ModalidadeBaseCalculo.Codigo)
                .SetarValorBaseCalculo(Class.ValorBaseCalculo)
                .SetarPercentual(Class.PercentualIcms)
                .SetarValor(Class.Valor)
                .SetarModalidadeBaseCalculoSt(Class.ModalidadeBaseCalculoSt.Codigo)
                .SetarPercentualMVA(Class.PercentualMva)
                .SetarValorBaseCalculoSt(Class.ValorBaseCalculoSt)
                .SetarPercentualInterno(Class.PercentualInterno)
                .SetarValorSt(Class.ValorSt)
                .SetarValorBaseCalculoFCP(Class.ValorBaseCalculo)
                .SetarPercentualFCP(Class.PercentualFundoCombatePobrezaInterno)
                .SetarValorFCP(Class.ValorFundoCombatePobrezaInterno)
                .SetarValorBaseCalculoFCPST(Class.ValorBaseCalculoFundoCombatePobrezaStInterno)
                .SetarPercentualFCPST(Class.PercentualFundoCombatePobrezaStInterno)
                .SetarValorFCPST(Class.ValorFundoCombatePobrezaStInterno);

            return this;
        }

        public override IICMS10Facade Obter()
        {
            return Icms10FacadeFactory.Criar();
        }

        #endregion
    }
}
