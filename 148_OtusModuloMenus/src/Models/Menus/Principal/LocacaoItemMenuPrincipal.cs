/*
 * Menu item whose constructor only forwards the caller's group and services plus fixed values to
 * ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class LocacaoItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Secundario classification, no eighth string.
		/// </summary>
		public LocacaoItemMenuPrincipal(IGrupo grupo, ITilesService tilesServicer, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeLocacao(), "Locações", "LocacaoModulo", "LocacoesView", tilesServicer, acessoRapidoService)
		{ }
	}
}
