/*
 * Menu item that forwards group and services to ItemMenuPrincipal with fixed values, including an
 * eighth string.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class GeradorArquivoBalancaItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Secundario classification; nothing runs after the base constructor.
		/// </summary>
		public GeradorArquivoBalancaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeGeradorArquivoBalanca(), "Gerador de arquivo para balanças", "GeradorArquivoBalancaModulo", "GeradorArquivosBalancaView", tilesService, acessoRapidoService, "GeradorArquivoBalancaFichaView")
		{ }
	}
}
