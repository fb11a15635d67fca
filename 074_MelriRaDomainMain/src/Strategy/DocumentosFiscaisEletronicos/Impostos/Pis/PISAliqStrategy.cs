/*
 * Turns a PIS rate group into a PIS rate facade, but only for the basic-rate and
 * differentiated-rate taxable operation CSTs. Instanciar checks the wrapped object and copies its
 * CST code, calculation base, percentage and value into a factory kept by the instance. Obter then
 * builds the facade from that factory, so Instanciar must succeed first.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Pis
{
    public class PISAliqStrategy<TPISCOFINS> : Strategy<TPISCOFINS, IPISAliqFacade> where TPISCOFINS : IGrupoPisCofinsAliq
    {
        /// <summary>
        /// One factory per strategy instance; Instanciar fills it and every later call to Obter
        /// builds from that state.
        /// </summary>
        private readonly PISAliqFacadeFactory pisAliqFacadeFactory = FluentFactory<PISAliqFacadeFactory>.Init();

        public PISAliqStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IPISAliqFacade> Instanciar()
        {
            // Returns null, not this, when the wrapped object isn't a TPISCOFINS or its CST is
            // neither of the two rate kinds; callers must check for null before calling Obter.
            if (!HelperObject.Is<TPISCOFINS>(base.Class) ||
                (!HelperObject.Is<OperacaoTributavelComAliquotaBasica>(base.Class.CstPISCOFINS) &&
                !HelperObject.Is<OperacaoTributavelComAliquotaDiferenciada>(base.Class.CstPISCOFINS)))
                return null;

            // The CST code is read from CstPISCOFINS, which the check above has already matched to
            // one of the two rate kinds.
            pisAliqFacadeFactory.SetarCodigoCST(base.Class.CstPISCOFINS.Codigo)
                      .SetarValorBaseCalculo(base.Class.ValorBaseCalculo)
                      .SetarPercentual(base.Class.Percentual)
                      .SetarValor(base.Class.Valor);

            return this;
        }

        public override IPISAliqFacade Obter()
        {
            // Each call makes a new facade from the current factory values, which only Instanciar
            // sets.
            return pisAliqFacadeFactory.Criar();
        }
    }
}
