/*
 * Builds an ICMSSN202 facade for tax rate groups with situation code 202 or 203. Instanciar checks
 * the code and fills one factory with origin, code, ST base modality, MVA, ST base, internal rate,
 * ST value, and the FCP ST base, rate and value. Obter then builds from that factory. Unlike the
 * 201 strategy, no Simples Nacional credit percentage or value is passed on here.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMSSN202ICMSSN203Strategy<TPercentual> : Strategy<TPercentual, IICMSSN202Facade>
        where TPercentual : IGrupoIcmsSn202IcmsSn203
    {
        private readonly ICMSSN202FacadeFactory _iCMSSN202FacadeFactory = FluentFactory<ICMSSN202FacadeFactory>.Init();

        public ICMSSN202ICMSSN203Strategy(object @class) : base(@class)
        {
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IStrategy<IICMSSN202Facade> Instanciar()
        {
            // Because && binds before ||, null is returned for a null Class or for a code that is
            // neither 202 nor 203. Code 203 makes the && chain false, so filling goes on.
            if (HelperObject.IsNull(Class) || !Class.SituacaoTributaria.Codigo.Equals(202) && !Class.SituacaoTributaria.Codigo.Equals(203)) return null;

            _iCMSSN202FacadeFactory
                .SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarCodigoCSOSNCST(Class.SituacaoTributaria.Codigo)
                .SetarModalidadeBaseCalculoST(Class.ModalidadeBaseCalculoSt.Codigo)
                .SetarPercentualMVA(Class.PercentualMva)
                .SetarValorBaseCalculoST(Class.ValorBaseCalculoSt)
                .SetarPercentualInterno(Class.PercentualInterno)
                .SetarValorSt(Class.ValorSt)
                .SetarValorBaseCalculoFCPST(Class.ValorBaseCalculoFundoCombatePobrezaStInterno)
                .SetarPercentualFCPST(Class.PercentualFundoCombatePobrezaStInterno)
                .SetarValorFCPST(Class.ValorFundoCombatePobrezaStInterno);

            return this;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IICMSSN202Facade Obter()
        {
            return _iCMSSN202FacadeFactory.Criar();
        }
    }
}
