using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes
{
    /// <summary>
    /// The situation of a payable or receivable instalment (pending, overdue, settled, reversed,
    /// ...), by its code; the searches filter by it.
    /// </summary>
    public abstract class Situacao : CodigoDescricao
    {
        protected Situacao()
        {
        }

        protected Situacao(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
