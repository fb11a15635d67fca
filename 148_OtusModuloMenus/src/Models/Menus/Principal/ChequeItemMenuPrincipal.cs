/*
 * Menu item that hands fixed values to ItemMenuPrincipal; its icon type comes from the
 * Otus.Infraestrutura.Models.Icones namespace rather than the module's own.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
	public class ChequeItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Seven arguments, no extra string.
		/// </summary>
		public ChequeItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeCheque(), "Cheques", "ChequeModulo", "ChequesView", tilesService, acessoRapidoService)
		{ }
	}
}
