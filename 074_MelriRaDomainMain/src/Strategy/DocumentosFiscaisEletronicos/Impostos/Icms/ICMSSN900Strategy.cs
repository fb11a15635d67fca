/*
 * Builds an ICMSSN900 facade, which takes the most setters of these Simples Nacional strategies,
 * for tax rate groups with situation code 900. Instanciar checks the code and then fills one
 * factory in three passes. The first sets origin and code. The second sets the own ICMS block:
 * base modality, base, reduction, rate and value. The third sets the ST block: ST modality, MVA,
 * ST base, internal rate, ST value, Simples Nacional credit and the FCP ST fields. Obter then
 * builds the facade, so it must follow a non-null Instanciar.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMSSN900Strategy<TPercentual> : Strategy<TPercentual, IICMSSN900Facade>
        where TPercentual : IGrupoIcmsSn900
    {
        private readonly ICMSSN900FacadeFactory _iCMSSN900FacadeFactory = FluentFactory<ICMSSN900FacadeFactory>.Init();

        public ICMSSN900Strategy(object @class) : base(@class)
        {
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IStrategy<IICMSSN900Facade> Instanciar()
        {
            // Returns null for a null Class or any code other than 900, leaving the factory
            // untouched.
            if (HelperObject.IsNull(Class) || !Class.SituacaoTributaria.Codigo.Equals(900)) return null;

            _iCMSSN900FacadeFactory
                .SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarCodigoCSOSNCST(Class.SituacaoTributaria.Codigo);

            // ModalidadeBaseCalculo is dereferenced for its Codigo, so it must not be null here,
            // or this line throws a NullReferenceException.
            _iCMSSN900FacadeFactory
                .SetarModalidadeBaseCalculo(Class.ModalidadeBaseCalculo.Codigo)
                .SetarValorBaseCalculo(Class.ValorBaseCalculo)
                .SetarPercentualReducao(Class.PercentualReducaoBaseCalculo)
                .SetarPercentual(Class.PercentualIcms)
                .SetarValor(Class.Valor);

            // ModalidadeBaseCalculoSt is dereferenced the same way, so it also has to be set on
            // Class.
            _iCMSSN900FacadeFactory
                .SetarModalidadeBaseCalculoSt(Class.ModalidadeBaseCalculoSt.Codigo)
                .SetarPercentualMVA(Class.PercentualMva)
                .SetarValorBaseCalculoSt(Class.ValorBaseCalculoSt)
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
        public override IICMSSN900Facade Obter()
        {
            return _iCMSSN900FacadeFactory.Criar();
        }
    }
}
