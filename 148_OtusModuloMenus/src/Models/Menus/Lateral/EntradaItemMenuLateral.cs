/*
 * Side-menu entry for the Entrada group with its icon; all item loading happens in the base
 * constructor, filtered by system type, business line and profile rights.
 */
namespace Otus.Modulo.Menus.Models.Menus.Lateral
{
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using Grupo;
    using Infraestrutura.Interfaces;
    using Models.Icones;
    using Services;

    public class EntradaItemMenuLateral : ItemMenuLateral
    {
        #region Construtores

        public EntradaItemMenuLateral(ISessao sessao, ITilesService tilesService, DalroTorRapidoService acessoRapidoService, string codigoCor) : base(new Entrada(codigoCor), new IconeEntrada(), sessao, tilesService, acessoRapidoService)
        { }

        #endregion
    }
}
