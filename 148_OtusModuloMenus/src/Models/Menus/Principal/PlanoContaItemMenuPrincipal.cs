using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    /// <summary>
    /// Chart of accounts entry, shown as a secondary tile without keywords or quick access.
    /// </summary>
    public class PlanoContaItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// The view name "PlanosContaView" pluralises only the first word, and must match the view
        /// exactly.
        /// </summary>
        public PlanoContaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconePlanoConta(), "Plano de contas", "PlanoContaModulo", "PlanosContaView", tilesService, acessoRapidoService)
        {
        }
    }
}
