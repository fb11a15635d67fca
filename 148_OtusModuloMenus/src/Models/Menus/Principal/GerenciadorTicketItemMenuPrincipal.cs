/*
 * Menu item for the ticket manager, using the Secundario classification, so its letter gesture
 * comes from where "Gerenciador de ticket" sorts among the group's Secundario items.
 */
namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    using Classificacao;
    using Infraestrutura.Models.Icones;
    using Grupo;
    using Infraestrutura.Interfaces;
    using Services;

    public class GerenciadorTicketItemMenuPrincipal : ItemMenuPrincipal
    {
        #region Construtores

        public GerenciadorTicketItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService) : base(grupo, new Secundario(), new IconeGerenciadorTicket(), "Gerenciador de ticket", "GerenciadorTicketModulo", "GerenciadorTicketsView", tilesService, acessoRapidoService)
        { }

        #endregion
    }
}
