/*
 * Checks whether a PIS/COFINS group's CST is one of six accepted kinds (monophasic resale at zero
 * rate, zero rate, exempt, no incidence, tax substitution, suspension) and, if so, builds a PIS NT
 * facade from it. Instanciar validates the wrapped object and copies only the CST code into a
 * factory held by this instance. Obter then asks that factory to create the facade, so it depends
 * on a prior non-null Instanciar.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Pis
{
    public class PISNTStrategy<TPISCOFINS> : Strategy<TPISCOFINS, IPISNTFacade> where TPISCOFINS : IGrupoPisCofinsNt
    {
        private readonly PISNTFacadeFactory _pISNTFacadeFactory = FluentFactory<PISNTFacadeFactory>.Init();

        public PISNTStrategy(object @class) : base(@class)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<IPISNTFacade> Instanciar()
        {
            // Because && binds tighter than ||, null comes back when Class fails the TPISCOFINS
            // test or when its CST matches none of the six listed types. The first test
            // short-circuits, so CstPISCOFINS is read only after the type test passes.
            if (!HelperObject.Is<TPISCOFINS>(Class) ||
                !HelperObject.Is<OperacaoTributavelMonofasicaRevendaAliquotaZero>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoTributavelAliquotaZero>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoIsentaDaContribuicao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoSemIncidenciaDaContribuicao>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoTributavelPorSubstituicaoTributaria>(Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoComSuspensaoDaContribuicao>(Class.CstPISCOFINS))
            {
                return null;
            }

            // Only the CST code is passed on, since this group carries no rate, base or value to
            // copy.
            this._pISNTFacadeFactory.SetarCodigoCST(Class.CstPISCOFINS.Codigo);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IPISNTFacade Obter()
            => this._pISNTFacadeFactory.Criar();
    }
}
