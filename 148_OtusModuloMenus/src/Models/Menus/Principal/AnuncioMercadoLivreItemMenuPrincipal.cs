/*
 * Menu item for Mercado Livre listings, using the Secundario classification, so its letter gesture
 * depends on where "Anúncios do Mercado Livre" sorts among the group's items.
 */
namespace Otus.Modulo.Menus.Models.Menus.Principal
{
    using Classificacao;
    using Grupo;
    using Icones;
    using Infraestrutura.Interfaces;
    using Services;

    public class AnuncioMercadoLivreItemMenuPrincipal : ItemMenuPrincipal
    {
        #region Construtores

        public AnuncioMercadoLivreItemMenuPrincipal(IGrupo grupo, ITilesService tilesService, DalroTorRapidoService acessoRapidoService)
            : base(grupo, new Secundario(), new IconeMercadoLivre(), "Anúncios do Mercado Livre", "AnuncioMercadoLivreModulo", "AnunciosMercadoLivreView", tilesService, acessoRapidoService)
        { }

        #endregion
    }
}
