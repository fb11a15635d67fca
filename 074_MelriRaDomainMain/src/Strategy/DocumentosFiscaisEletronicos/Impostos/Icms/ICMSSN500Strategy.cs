/*
 * Builds an ICMSSN500 facade for a tax rate group with situation code 500, filling the factory
 * with retained ST and effective ICMS data. Instanciar checks the code, then fills the factory in
 * two chained passes. The first sets origin and code. The second sets the retained ST base, rate
 * and value; the effective ICMS reduction, base, rate and value; the retained FCP ST fields; and
 * the substitute ICMS value. Obter builds from whatever Instanciar left in the factory.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Icms
{
    public class ICMSSN500Strategy<TPercentual> : Strategy<TPercentual, IICMSSN500Facade>
        where TPercentual : IGrupoIcmsSn500
    {
        /// <summary>
        /// A per-instance factory shared by Instanciar, which fills it, and Obter, which builds
        /// from it.
        /// </summary>
        private readonly ICMSSN500FacadeFactory _iCMSSN500FacadeFactory = FluentFactory<ICMSSN500FacadeFactory>.Init();

        public ICMSSN500Strategy(object @class) : base(@class)
        {
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IStrategy<IICMSSN500Facade> Instanciar()
        {
            // A null Class, or any code other than 500, returns null before the factory is
            // touched.
            if (HelperObject.IsNull(Class) || !Class.SituacaoTributaria.Codigo.Equals(500)) return null;

            _iCMSSN500FacadeFactory
                .SetarOrigem(Class.OrigemMercadoria.Codigo)
                .SetarCodigoCSOSNCST(Class.SituacaoTributaria.Codigo);

            // This second chain continues on the same factory instance as the first one.
            _iCMSSN500FacadeFactory
                .SetarValorStRetido(Class.ValorIcmsStRetido)
                .SetarPercentualST(Class.PercentualSubstituicaoTributaria)
                .SetarValorBaseCalculoSTRetido(Class.BaseCalculoStRetido)
                .SetarPercentualReducaoBaseCalculoIcmsEfetivo(Class.PercentualReducaoBaseCalculoIcmsEfetivo)
                .SetarValorBaseCalculoIcmsEfetivo(Class.BaseCalculoIcmsEfetivo)
                .SetarValorBaseCalculoFCPSTRetido(Class.BaseCalculoStRetido)
                .SetarPercentualFCPSTRetido(Class.PercentualFundoCombatePobrezaStInterno)
                .SetarValorFCPSTRetido(Class.ValorFundoCombatePobrezaStInterno)
                .SetarPercentualIcmsEfetivo(Class.PercentualIcmsEfetivo)
                .SetarValorIcmsEfetivo(Class.ValorIcmsEfetivo)
                .SetarValorIcmsSubstituto(Class.ValorIcmsSubstituto);

            return this;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override IICMSSN500Facade Obter()
        {
            return _iCMSSN500FacadeFactory.Criar();
        }
    }
}
