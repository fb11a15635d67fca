using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos
{
    /// <summary>
    /// How money is actually received (cash, cheque, card, transfer, ...): the kind a payment kind
    /// settles as, which the shift and cash reports group by its code.
    /// </summary>
    public abstract class EspecieRecebimento : CodigoDescricao
    {
        protected EspecieRecebimento(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
