/*
 * Main-menu item for the scheduling view; the Secundario classification means its shortcut comes
 * from its alphabetical position among the group's Secundario items.
 */
namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    using Classificacao;
    using Grupo;
    using Infraestrutura.Interfaces;
    using Icones;
    using Services;

    public class AgendamentoItemMenuPrincipal : ItemMenuPrincipal
    {
        #region Construtores

        public AgendamentoItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService)
            : base(grupo, new Secundario(), new IconeAgendamento(), "Agendamentos", "AgendamentoModulo", "AgendamentosView", tilesService, acessoRapidoService)
        { }

        #endregion
    }
}
