using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.PagamentosRecebimentos.Objects
{
    /// <summary>
    /// Account already saved in the target database, by its object id.
    /// </summary>
    public class Conta : Model
    {
        public Conta(BaseDb contaDb) : base(contaDb)
        {
        }

        public Conta(string id) : base(id)
        {
        }
    }

    /// <summary>
    /// No account linked: a null Id.
    /// </summary>
    public class ContaNull : Conta
    {
        public ContaNull() : base((BaseDb) null)
        {
        }
    }
}
