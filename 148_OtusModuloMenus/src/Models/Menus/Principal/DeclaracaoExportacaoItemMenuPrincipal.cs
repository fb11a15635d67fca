/*
 * Menu item that forwards group and services to ItemMenuPrincipal, supplying a Secundario
 * classification, its icon and three literal strings.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class DeclaracaoExportacaoItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Argument positions must stay aligned with the base constructor's parameters.
		/// </summary>
		public DeclaracaoExportacaoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeDeclaracaoExportacao(), "Declarações de exportação", "DeclaracaoExportacaoModulo", "DeclaracoesExportacaoView", tilesService, acessoRapidoService)
		{ }
	}
}
