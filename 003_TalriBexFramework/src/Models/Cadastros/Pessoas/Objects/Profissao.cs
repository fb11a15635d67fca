/*
 * Read-only profession model backed by a BaseReadDb; the null variant passes null to the ModelRead
 * constructor.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Profissao : ModelRead
    {
        public Profissao(BaseReadDb profissaoDb) : base(profissaoDb)
        {
        }
    }

    public class ProfissaoNull : Profissao
    {
        public ProfissaoNull() : base(null)
        {
        }
    }
}
