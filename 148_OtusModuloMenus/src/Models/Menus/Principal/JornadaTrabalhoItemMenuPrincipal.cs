/*
 * Builds the main-menu item labelled "Jornadas de trabalho" as an ItemMenuPrincipal subclass that
 * supplies a Secundario classification, an IconeJornadaTrabalho and the names
 * "JornadaTrabalhoModulo" and "JornadasTrabalhoView".
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class JornadaTrabalhoItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// grupo and both services pass to the base constructor unchanged.
        /// </summary>
        public JornadaTrabalhoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeJornadaTrabalho(), "Jornadas de trabalho", "JornadaTrabalhoModulo", "JornadasTrabalhoView", tilesService, acessoRapidoService)
        {
        }
    }
}
