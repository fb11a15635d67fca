/*
 * Menu item that supplies ItemMenuPrincipal with a Secundario classification, an icon from
 * Otus.Infraestrutura.Models.Icones and three literal strings.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ConhecimentoTransporteEletronicoItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Group and services pass through unchanged; no eighth string is given.
		/// </summary>
		public ConhecimentoTransporteEletronicoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeCte(), "CT-e", "ConhecimentoTransporteEletronicoModulo", "ConhecimentosTransporteEletronicoView", tilesService, acessoRapidoService)
		{ }
	}
}
