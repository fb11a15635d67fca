/*
 * Menu item for updating raw-material costs. It passes its title, module name and view name to the
 * base with a Secundario classification, so its shortcut depends on alphabetical order among the
 * group's Secundario items.
 */
namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    using Classificacao;
    using Icones;
    using Grupo;
    using Infraestrutura.Interfaces;
    using Services;

    public class AtualizacaoCustoMateriaPrimaItemMenuPrincipal : ItemMenuPrincipal
    {
        #region Construtores

        public AtualizacaoCustoMateriaPrimaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService)
            : base(grupo, new Secundario(), new IconeAtualizacaoCustoMateriaPrima(), "Atualização dos custos das matérias-primas", "AtualizacaoCustoMateriaPrimaModulo", "AtualizacoesCustoMateriaPrimaView", tilesService, acessoRapidoService)
        { }

        #endregion
    }
}
