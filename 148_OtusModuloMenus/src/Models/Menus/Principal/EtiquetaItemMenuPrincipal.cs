/*
 * Menu item whose constructor just supplies fixed values to the ItemMenuPrincipal base.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
	public class EtiquetaItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Secundario classification, seven arguments, no extra string.
		/// </summary>
		public EtiquetaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeEtiqueta(), "Gerador de etiquetas", "EtiquetaModulo", "EtiquetasView", tilesService, acessoRapidoService)
		{ }
	}
}
