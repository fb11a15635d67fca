/*
 * Menu item that forwards fixed values to ItemMenuPrincipal, with an icon type from
 * Otus.Infraestrutura.Models.Icones.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
	public class GerenciadorSenhaItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Secundario classification, seven arguments, empty body.
		/// </summary>
		public GerenciadorSenhaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeGerenciadorSenha(), "Gerenciador de senhas", "GerenciadorSenhaModulo", "GerenciadorSenhasView", tilesService, acessoRapidoService)
		{ }
	}
}
