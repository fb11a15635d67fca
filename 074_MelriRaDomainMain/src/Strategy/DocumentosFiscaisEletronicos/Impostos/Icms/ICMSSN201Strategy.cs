/*
 * Turns a tax rate group with situation code 201 into an ICMSSN201 facade. Instanciar rejects
 * other codes, then copies into the factory: origin, code, ST base modality, MVA, ST base,
 * internal rate, ST value, Simples Nacional credit, and the FCP ST base, rate and value. Obter
 * asks that same factory to build the facade, so it only reflects what a prior successful
 * Instanciar set.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMSSN201Strategy<TPercentual> : Strategy<TPercentual, IICMSSN201Facade>
        where TPercentual : IGrupoIcmsSn201
    {
        /// <summary>
        /// The factory is created together with the strategy, so each instance fills and builds
        /// from its own factory. Calling Instanciar again on the same instance sends the values to
        /// that same factory once more.
        /// </summary>
        private readonly ICMSSN201FacadeFactory _iCMSSN201FacadeFactory = FluentFactory<ICMSSN201FacadeFactory>.Init();

        public ICMSSN201Strategy(object @class) : base(@class)
        {
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IStrategy<IICMSSN201Facade> Instanciar()
        {
            // Returns null rather than throwing for a null Class or any code other than 201, and
            // leaves the factory unfilled in that case.
            if (HelperObject.IsNull(Class) || !Class.SituacaoTributaria.Codigo.Equals(201)) return null;

            _iCMSSN201FacadeFactory
                .SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarCodigoCSOSNCST(Class.SituacaoTributaria.Codigo)
                .SetarModalidadeBaseCalculoST(Class.ModalidadeBaseCalculoSt.Codigo)
                .SetarPercentualMVA(Class.PercentualMva)
                .SetarValorBaseCalculoST(Class.ValorBaseCalculoSt)
                .SetarPercentualInterno(Class.PercentualInterno)
                .SetarValorSt(Class.ValorSt)
                .SetarPercentualCreditoSimples(Class.PercentualSimplesNacional)
                .SetarValorCreditoSimples(Class.ValorCreditoSimplesNacional)
                .SetarValorBaseCalculoFCPST(Class.ValorBaseCalculoFundoCombatePobrezaStInterno)
                .SetarPercentualFCPST(Class.PercentualFundoCombatePobrezaStInterno)
                .SetarValorFCPST(Class.ValorFundoCombatePobrezaStInterno);

            return this;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IICMSSN201Facade Obter()
        {
            return _iCMSSN201FacadeFactory.Criar();
        }
    }
}
