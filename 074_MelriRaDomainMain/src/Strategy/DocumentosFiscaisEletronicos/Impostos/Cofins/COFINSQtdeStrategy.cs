/*
 * Builds the per-unit COFINS group of a fiscal document. Instanciar checks that the wrapped object
 * is the type argument and that its CST is the per-unit-of-measure kind. If both hold, it loads
 * the factory with the CST code, quantity, unit value and amount and returns itself; otherwise it
 * returns null. Obter then creates the facade from that loaded factory, so it is only meaningful
 * after Instanciar has returned this instance.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.Cofins
{
    public class COFINSQtdeStrategy<TPISCOFINS> : Strategy<TPISCOFINS, ICOFINSQtdeFacade> where TPISCOFINS : IGrupoPisCofinsQtde
    {
        /// <summary>
        /// One factory per strategy instance: Instanciar fills it and Obter reads it, so the two
        /// calls share this state.
        /// </summary>
        private readonly COFINSQtdeFacadeFactory _cofinsQtdeFacadeFactory = FluentFactory<COFINSQtdeFacadeFactory>.Init();

        public COFINSQtdeStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<ICOFINSQtdeFacade> Instanciar()
        {
            if (HelperObject.Is<TPISCOFINS>(Class) && HelperObject.Is<OperacaoTributavelComAliquotaPorUnidadeDeMedidaDoProduto>(Class.CstPISCOFINS))
            {
                _cofinsQtdeFacadeFactory.SetarCodigoCST(Class.CstPISCOFINS.Codigo)
                .SetarQuantidade(Class.Quantidade)
                .SetarPercentual(Class.ValorUnidade)
                .SetarValor(Class.Valor);
                return this;
            }
            return null;
        }

        public override ICOFINSQtdeFacade Obter()
        {
            return _cofinsQtdeFacadeFactory.Criar();
        }
    }
}
