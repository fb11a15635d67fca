/*
 * Menu item that uses a Primario classification instead of Secundario when forwarding values to
 * ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class DemonstrativoResultadoItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Primario receives four '|'-separated segments; unlike ConfiguracaoItemMenuPrincipal,
		/// which also uses Primario, no eighth string is passed.
		/// </summary>
		public DemonstrativoResultadoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Primario("Financeiro|Inventário anual|Custo e Lucro|E mais..."), new IconeDemonstrativoResultado(), "Demonstrativo de resultados", "DemonstrativoResultadoModulo", "DemonstrativoResultadoView", tilesService, acessoRapidoService)
		{ }
	}
}
