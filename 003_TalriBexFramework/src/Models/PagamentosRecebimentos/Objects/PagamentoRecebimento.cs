using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.PagamentosRecebimentos.Objects
{
    /// <summary>
    /// Installment saved in the target database that a bank slip refers to, by its object id.
    /// </summary>
    public class PagamentoRecebimento : Model
    {
        public PagamentoRecebimento(PagamentoRecebimentoDb pagamentoRecebimentoDb) : base(pagamentoRecebimentoDb)
        {
        }
    }

    /// <summary>
    /// No installment linked: a null Id.
    /// </summary>
    public class PagamentoRecebimentoNull : PagamentoRecebimento
    {
        public PagamentoRecebimentoNull() : base(null)
        {
        }
    }
}
