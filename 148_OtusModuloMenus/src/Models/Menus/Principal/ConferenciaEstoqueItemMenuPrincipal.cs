/*
 * Menu item whose constructor fills every ItemMenuPrincipal argument except the group and services
 * with fixed values, using a Secundario classification.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
	public class ConferenciaEstoqueItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// The constructor body is empty; all setup happens in the base.
		/// </summary>
		public ConferenciaEstoqueItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeConferenciaEstoque(), "Conferência de estoque", "ConferenciaEstoqueModulo", "ConferenciasEstoqueView", tilesService, acessoRapidoService)
		{ }
	}
}
