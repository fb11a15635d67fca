/*
 * Menu item that forwards group and services to ItemMenuPrincipal with a Primario classification
 * rather than Secundario.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ConfiguracaoItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Primario receives one string of four segments separated by '|', the last being "E
		/// mais..."; an eighth string argument is also passed to the base.
		/// </summary>
		public ConfiguracaoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Primario("Geral|Financeiro|Periféricos|E mais..."), new IconeConfiguracao(), "Configurações", "ConfiguracaoModulo", "ConfiguracoesView", tilesService, acessoRapidoService, "ConfiguracaoFichaView")
		{ }
	}
}
