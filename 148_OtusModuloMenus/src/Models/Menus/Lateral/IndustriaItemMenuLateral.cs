/*
 * Side-menu entry pairing the Industria group and icon, with items chosen by the base constructor
 * from the selected profile's viewable restrictions and the allowed modules.
 */
namespace Otus.Modulo.Menus.Models.Menus.Lateral
{
    using Grupo;
    using Infraestrutura.Interfaces;
    using Infraestrutura.Models.Icones;
    using Services;

    public class IndustriaItemMenuLateral : ItemMenuLateral
    {
        #region Construtores

        public IndustriaItemMenuLateral(ISessao sessao, ITilesService tilesService, DalroTorRapidoService acessoRapidoService, string codigoCor) : base(new Industria(codigoCor), new IconeIndustria(), sessao, tilesService, acessoRapidoService)
        { }

        #endregion
    }
}
