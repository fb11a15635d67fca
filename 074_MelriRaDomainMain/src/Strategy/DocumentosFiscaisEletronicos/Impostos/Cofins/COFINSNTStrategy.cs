/*
 * Builds the COFINS facade for items whose contribution is not charged at a rate. Instanciar
 * accepts the wrapped object only when it is a TPISCOFINS and its CST is one of six outgoing
 * operations: single-phase resale at zero rate, zero rate, exempt, not levied, tax substitution or
 * suspended. Any other case returns null. For an accepted object only the CST code reaches the
 * factory, and Obter creates the facade from it, so Obter depends on Instanciar having run.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Cofins
{
    public class COFINSNTStrategy<TPISCOFINS> : Strategy<TPISCOFINS, MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.ICOFINSNTFacade>
        where TPISCOFINS : IGrupoPisCofinsNt
    {
        private readonly COFINSNTFacadeFactory facadeFactory = FluentFactory<COFINSNTFacadeFactory>.Init();

        public COFINSNTStrategy(object @class) : base(@class)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IStrategy<Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.ICOFINSNTFacade> Instanciar()
        {
            // The negated CST tests are joined by AND inside the parentheses, so the object is
            // rejected only when its CST matches none of the six. Accepting another CST means
            // adding one more negated test to that group.
            if (!Infrastructure.Crosscutting.Helper.HelperObject.Is<TPISCOFINS>(Class) ||
               (!Infrastructure.Crosscutting.Helper.HelperObject.Is<Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas.OperacaoTributavelMonofasicaRevendaAliquotaZero>(Class.CstPISCOFINS) &&
               !Infrastructure.Crosscutting.Helper.HelperObject.Is<Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas.OperacaoTributavelAliquotaZero>(Class.CstPISCOFINS) &&
               !Infrastructure.Crosscutting.Helper.HelperObject.Is<Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas.OperacaoIsentaDaContribuicao>(Class.CstPISCOFINS) &&
               !Infrastructure.Crosscutting.Helper.HelperObject.Is<Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas.OperacaoSemIncidenciaDaContribuicao>(Class.CstPISCOFINS) &&
               !Infrastructure.Crosscutting.Helper.HelperObject.Is<Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas.OperacaoTributavelPorSubstituicaoTributaria>(Class.CstPISCOFINS) &&
               !Infrastructure.Crosscutting.Helper.HelperObject.Is<Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas.OperacaoComSuspensaoDaContribuicao>(Class.CstPISCOFINS))) return null;
            // Unlike the rate-based strategy, this one copies no base, rate or value, only the CST
            // code.
            facadeFactory.SetarCodigoCST(Class.CstPISCOFINS.Codigo);
            return this;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal.ICOFINSNTFacade Obter()
        {
            return facadeFactory.Criar();
        }
    }
}
