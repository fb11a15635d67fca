/*
 * Menu item whose only code passes a Secundario classification, its icon and three literal strings
 * to ItemMenuPrincipal.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
	public class SubstituicaoMateriaPrimaItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Group and services come from the caller; nothing runs after the base call.
		/// </summary>
		public SubstituicaoMateriaPrimaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeSubstituicaoMateriaPrima(), "Substituição das matérias-primas", "SubstituicaoMateriaPrimaModulo", "SubstituicoesMateriaPrimaView", tilesService, acessoRapidoService)
		{ }
	}
}
