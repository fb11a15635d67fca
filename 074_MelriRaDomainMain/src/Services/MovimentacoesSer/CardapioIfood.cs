/*
 * Read-only holders for a menu taken from iFood: a CardapioIfood groups several catalogs with the
 * product list, and each CatalogoIfood carries a catalog id, a context string and its categories.
 */
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public class CardapioIfood
    {
        public CardapioIfood(IEnumerable<CatalogoIfood> catalogos, IEnumerable<Product> produtos)
        {
            Catalogos = catalogos;
            Produtos = produtos;
        }

        /// <summary>
        /// Properties are get-only, so after this constructor every property stays null unless a
        /// subclass overrides it.
        /// </summary>
        public CardapioIfood()
        {
        }

        public virtual IEnumerable<CatalogoIfood> Catalogos { get; }
        public virtual IEnumerable<Product> Produtos { get; }
    }

    public class CatalogoIfood
    {
        public CatalogoIfood(string catalogId, string contexto, IEnumerable<Category> categorias)
        {
            CatalogId = catalogId;
            Contexto = contexto;
            Categorias = categorias;
        }

        public CatalogoIfood()
        {
        }

        public virtual string CatalogId { get; }
        public virtual string Contexto { get; }
        public virtual IEnumerable<Category> Categorias { get; }
    }
}
