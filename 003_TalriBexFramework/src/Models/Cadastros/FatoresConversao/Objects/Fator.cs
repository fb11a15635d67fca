/*
 * Fator wraps a BaseDb record as a Model, and FatorNull builds one from null instead of a record.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Cadastros.FatoresConversao.Objects
{
    public class FatorNull : Fator
    {
        public FatorNull() : base(null) { }
    }

    public class Fator : Model
    {
        public Fator(BaseDb baseDb) : base(baseDb) { }
    }
}
