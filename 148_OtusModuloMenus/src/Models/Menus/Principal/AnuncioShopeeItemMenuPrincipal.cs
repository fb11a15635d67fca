/*
 * Menu item for Shopee listings; as a Secundario item, its letter gesture is set by the
 * alphabetical position of "Anúncios da Shopee" within the group.
 */
namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    using Classificacao;
    using Grupo;
    using Icones;
    using Infraestrutura.Interfaces;
    using Services;

    public class AnuncioShopeeItemMenuPrincipal : ItemMenuPrincipal
    {
        #region Construtores

        public AnuncioShopeeItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService)
            : base(grupo, new Secundario(), new IconeShopee(), "Anúncios da Shopee", "AnuncioShopeeModulo", "AnunciosShopeeView", tilesService, acessoRapidoService)
        { }

        #endregion
    }
}
