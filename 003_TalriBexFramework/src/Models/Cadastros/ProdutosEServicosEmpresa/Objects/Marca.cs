/*
 * Passes a BaseReadDb record straight to the ModelRead base and adds nothing of its own. The Null
 * variant hands that base constructor null.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class MarcaNull : Marca
    {
        public MarcaNull() : base(null) { }
    }
    public class Marca : ModelRead
    {
        public Marca(BaseReadDb baseRead) : base(baseRead)
        {
        }
    }
}
