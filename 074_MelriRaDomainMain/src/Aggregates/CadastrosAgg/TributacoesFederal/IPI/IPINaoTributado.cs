/*
 * Represents an IPI whose CST is not taxed. The constructor hands the CST and classification code
 * to the IPI base. Both item hooks are overridden with empty bodies, so linking an item neither
 * stores it nor adds any tax.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosEnquadramentoIPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public class IPINaoTributado : IPI, IIPIDigitado, IIPI, IGrupoIpiNaoTributado
    {
        public IPINaoTributado(ICSTIPINaoTributado cstIPINaoTributado, CodigoEnquadramentoIPI codigoEnquadramentoIpi)
            : base(cstIPINaoTributado, codigoEnquadramentoIpi) { }

        public IPINaoTributado() { }

        public override void SetarItem(IItemProduto item)
        {
        }

        public override void SetarItemSemAdicionarImposto(IItemProduto item)
        {
        }
    }
}
