/*
 * Menu item that passes fixed values, including an eighth string, to ItemMenuPrincipal with a
 * Secundario classification.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Menus.Models.Icones;
using Otus.Modulo.Menus.Models.Menus.Classificacao;
using Otus.Modulo.Menus.Services;

namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    public class ConfiguracaoDFeItemMenuPrincipal : ItemMenuPrincipal
    {
        /// <summary>
        /// Reuses IconeConfiguracao, the same icon type as ConfiguracaoItemMenuPrincipal, so the
        /// icon type alone does not distinguish the two items.
        /// </summary>
        public ConfiguracaoDFeItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) :
            base(grupo, new Secundario(), new IconeConfiguracao(), "Configurações DF-e", "ConfiguracaoDFeModulo", "ConfiguracoesDFeView", tilesService, acessoRapidoService, "ConfiguracaoDFeFichaView")
        { }
    }
}
