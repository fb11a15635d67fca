using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.PagamentosRecebimentos.Objects
{
    /// <summary>
    /// Movement saved in the target database that a commission refers to, by its object id.
    /// </summary>
    public class Movimentacao : Model
    {
        public Movimentacao(MovimentacaoDb movimentacaoDb) : base(movimentacaoDb)
        {
        }
    }

    /// <summary>
    /// No movement linked: a null Id.
    /// </summary>
    public class MovimentacaoNull : Movimentacao
    {
        public MovimentacaoNull() : base(null)
        {
        }
    }
}
