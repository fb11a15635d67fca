/*
 * Builds the "Simulador de Custos" main-menu item with a Secundario classification, an
 * IconeSimuladorCusto and the names "SimuladorCustoModulo" and "SimuladorCustosView". grupo and
 * both services go to ItemMenuPrincipal unchanged.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class SimuladorCustoItemMenuPrincipal : ItemMenuPrincipal
    {
        public SimuladorCustoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeSimuladorCusto(), "Simulador de Custos", "SimuladorCustoModulo", "SimuladorCustosView", tilesService, acessoRapidoService)
        {
        }
    }
}
