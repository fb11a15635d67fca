/*
 * Menu item type whose whole behavior is a constructor that forwards the caller's group and
 * services to ItemMenuPrincipal with fixed values.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class AutoatendimentoBalancaItemMenuPrincipal : ItemMenuPrincipal
	{
		/// <summary>
		/// Uses a parameterless Secundario classification and the seven-argument form of the base
		/// constructor.
		/// </summary>
		public AutoatendimentoBalancaItemMenuPrincipal(IGrupo grupo, ITilesService tilesServicer, DalroTorRapidoService acessoRapidoService) :
			base(grupo, new Secundario(), new IconeAutoatendimentoBalanca(), "Autoatendimento", "AutoatendimentoBalancaModulo", "AutoatendimentoBalancasView", tilesServicer, acessoRapidoService)
		{ }
	}
}
