/*
 * Base for permission groups: the constructor starts ItensPermissao as an empty list, and each
 * subclass fills it in CarregarItens.
 */
using TalriBex.ServiceG5.Objects.Pessoas;
using System.Collections.Generic;

namespace TalriBex.FrameworkG5.Projections.Usuarios.DireitosModulos.Base
{

    public abstract class ItemPermissao
    {
        protected ItemPermissao()
        {
            ItensPermissao = new List<PermissaoModulo>();
        }

        public IList<PermissaoModulo> ItensPermissao { get; protected set; }

        public abstract void CarregarItens();
    }
}
