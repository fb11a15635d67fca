/*
 * Side-menu entry for the Auxiliar group. Because the group's exact type is Auxiliar, the base
 * also adds the quick-change item for support, reseller or administrator users.
 */
namespace Otus.Modulo.Menus.Models.Menus.Lateral
{
    using Grupo;
    using Infraestrutura.Interfaces;
    using Infraestrutura.Models.Icones;
    using Services;

    public class AuxiliarItemMenuLateral : ItemMenuLateral
    {
        #region Construtores

        public AuxiliarItemMenuLateral(ISessao sessao, ITilesService tilesService, DalroTorRapidoService acessoRapidoService, string codigoCor) : base(new Auxiliar(codigoCor), new IconeAuxiliar(), sessao, tilesService, acessoRapidoService)
        { }

        #endregion
    }
}
