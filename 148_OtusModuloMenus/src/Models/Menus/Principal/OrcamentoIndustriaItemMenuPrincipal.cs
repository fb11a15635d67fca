/*
 * Builds the "Orçamentos" main-menu item as a Primario entry whose text has four parts separated
 * by "|", ending with "E mais...". It passes an IconeOrcamentoIndustria and the names
 * "OrcamentoIndustriaModulo" and "OrcamentosIndustriaView", and forwards grupo and both services.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class OrcamentoIndustriaItemMenuPrincipal : ItemMenuPrincipal
    {
        public OrcamentoIndustriaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Primario("Produtos com|ficha técnica|personalizada|E mais..."), new IconeOrcamentoIndustria(), "Orçamentos", "OrcamentoIndustriaModulo", "OrcamentosIndustriaView", tilesService, acessoRapidoService)
        {
        }
    }
}
