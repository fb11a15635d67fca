/*
 * Menu item that forwards the caller's group and services to ItemMenuPrincipal along with fixed
 * strings and a Secundario classification.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ComissaoItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Passes an eighth string argument, which the seven-argument items in this set omit.
		/// </summary>
		public ComissaoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeComissao(), "Comissões", "ComissaoModulo", "ComissoesView", tilesService, acessoRapidoService, "ComissaoFichaView")
		{ }
	}
}
