/*
 * Builds the "Programação de produção" main-menu item as a Primario entry with the text
 * "Timeline|Interrupções|E mais...", an IconeProgramacaoIndustria and the names
 * "ProgramacaoIndustriaModulo" and "ProgramacoesIndustriaView". grupo and both services pass
 * through.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ProgramacaoIndustriaItemMenuPrincipal : ItemMenuPrincipal
    {
        public ProgramacaoIndustriaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Primario("Timeline|Interrupções|E mais..."), new IconeProgramacaoIndustria(), "Programação de produção", "ProgramacaoIndustriaModulo", "ProgramacoesIndustriaView", tilesService, acessoRapidoService)
        {
        }
    }
}
