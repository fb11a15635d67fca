/*
 * Menu item that supplies ItemMenuPrincipal with a Secundario classification, its icon and three
 * literal strings.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
	public class FatorConversaoItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// The caller provides only the group and the two services.
		/// </summary>
		public FatorConversaoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeFatorConversao(), "Fatores de Conversão", "FatorConversaoModulo", "FatoresConversaoView", tilesService, acessoRapidoService)
		{ }
	}
}
