/*
 * Quick-changes menu item, classified Secundario for its letter shortcut. Unlike most items, it
 * passes a second view name, AlteracaoRapidaFichaView, to the base. ItemMenuLateral adds it only
 * to the Auxiliar group.
 */
namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    using Classificacao;
    using Grupo;
    using Icones;
    using Infraestrutura.Interfaces;
    using Services;

    public class AlteracaoRapidaItemMenuPrincipal : ItemMenuPrincipal
    {
        #region Construtores

        public AlteracaoRapidaItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService)
            : base(grupo, new Secundario(), new IconeAlteracaoRapida(), "Alterações rápidas", "AlteracaoRapidaModulo", "AlteracoesRapidasView", tilesService, acessoRapidoService, "AlteracaoRapidaFichaView")
        { }

        #endregion
    }
}
