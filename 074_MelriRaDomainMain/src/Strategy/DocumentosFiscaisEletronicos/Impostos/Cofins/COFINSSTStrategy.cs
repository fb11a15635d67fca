/*
 * Builds the COFINS substitution group. Instanciar returns null when the wrapped object is not the
 * type argument or its Valor is zero. Otherwise it loads the factory with value, rate and
 * calculation base and returns itself, and Obter creates the facade from that factory.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Cofins
{
    public class COFINSSTStrategy<TPISCOFINS> : Strategy<TPISCOFINS, ICOFINSSTFacade> where TPISCOFINS : IGrupoPisCofinsST
    {
        private readonly COFINSSTFacadeFactory _cofinsStFacadeFactory = FluentFactory<COFINSSTFacadeFactory>.Init();

        public COFINSSTStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<ICOFINSSTFacade> Instanciar()
        {
            // A zero Valor such as 0.00 yields null, so no ST group is built even when the type
            // matches.
            if (HelperObject.IsNot<TPISCOFINS>(Class) || Class.Valor == decimal.Zero)
                return null;

            _cofinsStFacadeFactory.SetarValorSt(Class.Valor).SetarPercentualSt(Class.Percentual).SetarValorBaseCalculoSt(Class.ValorBaseCalculo);

            return this;
        }

        public override ICOFINSSTFacade Obter()
        {
            return _cofinsStFacadeFactory.Criar();
        }
    }
}
