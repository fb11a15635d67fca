using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.TabelasPrecos
{
    /// <summary>
    /// Price table saved in the target database, by its object id.
    /// </summary>
    public class TabelaPreco : Model
    {
        public TabelaPreco(TabelaPrecoDb tabelaPrecoDb) : base(tabelaPrecoDb)
        {
        }
    }

    /// <summary>
    /// No price table linked: a null Id.
    /// </summary>
    public class TabelaPrecoNull : TabelaPreco
    {
        public TabelaPrecoNull() : base(null)
        {
        }
    }
}
