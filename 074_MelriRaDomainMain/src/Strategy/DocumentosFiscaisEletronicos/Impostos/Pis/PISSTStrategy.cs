/*
 * Builds the PIS substitution-tax facade. Instanciar returns null unless the wrapped object is a
 * TPISCOFINS with a non-zero Valor. Otherwise it copies the ST amount, rate and base into the
 * factory and returns itself for Obter to build.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Pis
{
    public class PISSTStrategy<TPISCOFINS> : Strategy<TPISCOFINS, IPISSTFacade> where TPISCOFINS : IGrupoPisCofinsST
    {
        private readonly PISSTFacadeFactory _factory = FluentFactory<PISSTFacadeFactory>.Init();

        public PISSTStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IPISSTFacade> Instanciar()
        {
            // A zero amount means there is no ST group to emit. For example, Valor 0.00 yields
            // null even when the type matches.
            if (HelperObject.IsNot<TPISCOFINS>(Class) || Class.Valor == decimal.Zero) return null;

            _factory.SetarValorSt(Class.Valor).SetarPercentualST(Class.Percentual).SetarValorBaseCalculoSt(Class.ValorBaseCalculo);
            return this;
        }

        public override IPISSTFacade Obter()
        {
            return _factory.Criar();
        }
    }
}
