/*
 * Builds the PIS facade for per-unit taxation. Instanciar returns null unless the wrapped object
 * is a TPISCOFINS whose CST is the "taxable with rate per product unit of measure" kind. Otherwise
 * it loads the CST code, quantity, per-unit value and amount into the fluent factory and returns
 * itself. Obter then creates the facade from that factory.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Pis
{
    public class PISQtdeStrategy<TPISCOFINS> : Strategy<TPISCOFINS, IPISQtdeFacade> where TPISCOFINS : IGrupoPisCofinsQtde
    {
        private readonly PISQtdeFacadeFactory _factory = FluentFactory<PISQtdeFacadeFactory>.Init();

        public PISQtdeStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IPISQtdeFacade> Instanciar()
        {
            // Both conditions use Is, so a subclass of either type also passes.
            if (!HelperObject.Is<TPISCOFINS>(Class) || !HelperObject.Is<OperacaoTributavelComAliquotaPorUnidadeDeMedidaDoProduto>(Class.CstPISCOFINS))
                return null;

            // The facade has no separate per-unit slot, so ValorUnidade is passed to
            // SetarPercentual. Quantity times that unit value is what Valor is expected to hold.
            _factory.SetarCodigoCST(Class.CstPISCOFINS.Codigo)
                .SetarQuantidade(Class.Quantidade)
                .SetarPercentual(Class.ValorUnidade)
                .SetarValor(Class.Valor);

            return this;
        }

        public override IPISQtdeFacade Obter()
        {
            return _factory.Criar();
        }
    }
}
