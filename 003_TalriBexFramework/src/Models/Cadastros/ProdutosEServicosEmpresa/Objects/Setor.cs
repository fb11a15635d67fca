/*
 * Setor and UnidadeDeMedida are ModelRead subclasses built from database read objects.
 * UnidadeDeMedida also copies Sigla. Their Null forms pass null to the base constructor, so
 * UnidadeDeMedidaNull has a null Sigla.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class SetorNull : Setor
    {
        public SetorNull() : base(null)
        {
        }
    }

    public class Setor : ModelRead
    {
        public Setor(BaseReadDb baseRead) : base(baseRead)
        {
        }
    }

    public class UnidadeDeMedidaNull : UnidadeDeMedida
    {
        public UnidadeDeMedidaNull() : base(null)
        {
        }
    }

    public class UnidadeDeMedida : ModelRead
    {
        public UnidadeDeMedida(UnidadeMedidaDb baseRead) : base(baseRead)
        {
            // The null-conditional access lets UnidadeDeMedidaNull pass null here without failing
            // on this line.
            Sigla = baseRead?.Sigla;
        }

        public string Sigla { get; private set; }
    }
}
