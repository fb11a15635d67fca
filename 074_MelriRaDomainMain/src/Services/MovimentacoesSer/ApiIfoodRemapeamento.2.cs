/*
 * Reads and edits a merchant's iFood menu through the shared _ApiIfood client and the _MerchantId
 * field. ListarTodosProdutos walks catalogs and then their categories, fetching each category in
 * full, and pairs the result with a separate product listing in a CardapioIfood. EditarItens sends
 * one category association request per usable input entry. EditarItensOpcoes builds option
 * requests from the input, sends every deletion first and then one association per option, and
 * both edit methods return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Aplicativo.ApiIfood.V1_0;
using MelriRa.Application.Main.Dto.Aplicativo.Intercambio.V1_0;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options;
using Category = MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories.Category;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodRemapeamento
    {
        /// <summary>
        /// Calls run one after another: one catalog list, then for each catalog one category list
        /// plus one GET per category, then one product listing; with 2 catalogs of 3 categories
        /// each that is 1 + 2×(1+3) + 1 = 10 requests.
        /// </summary>
        public async Task<CardapioIfood> ListarTodosProdutos()
        {
            List<CatalogoIfood> catalagos = new List<CatalogoIfood>();

            var listcatalogos = await this._ApiIfood.GetAsync<MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs.ListCatalogs, IEnumerable<MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs.Catalog>>(MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs.ListCatalogs.Criar().ComMerchantId(this._MerchantId));
            
            foreach (var catalogo in listcatalogos.ToListEmptyWhenNull())
            {
                List<Category> categorias = new List<Category>();


                var listcategories = await this._ApiIfood.GetAsync<ListCategories, IEnumerable<Category>>(ListCategories.Criar().ComMerchantId(this._MerchantId).ComCatalogId(catalogo.catalogId));
                foreach (var categoria in listcategories.ToListEmptyWhenNull())
                {
                    // The listed category supplies only its id; the Category stored is the one
                    // returned by GetCategory for that id and catalog.
                    var category = await this._ApiIfood.GetAsync<GetCategory, Category>(GetCategory.Criar().ComMerchantId(this._MerchantId).ComCatalogId(catalogo.catalogId).ComId(categoria.id));
                    categorias.Add(category);
                }

                // Only the first context of the catalog is kept, and FirstOrDefault gives null
                // when the list has no entries.
                catalagos.Add(new CatalogoIfood(catalogo.catalogId, catalogo.context.ToListEmptyWhenNull().FirstOrDefault(),categorias));
            }
            
            // Products are fetched once for the whole merchant rather than per catalog, so the
            // menu pairs every catalog with the same element list.
            var listProdutos = await this._ApiIfood.ListarTodosProdutos(this._MerchantId);

            return new CardapioIfood(catalagos, listProdutos.elements.ToListEmptyWhenNull());
        }

        public async Task<DEditItens> EditarItens(DEditItens crLoja, string merchantId)
        {
            crLoja = crLoja ?? new DEditItens();
            merchantId = merchantId ?? string.Empty;
            CategoryItem item = new CategoryItem();
            List<CategoryItem> lsItens = new List<CategoryItem>();

            foreach (var itemIfood in crLoja.itens)
            {
                // Entries without a productCode are skipped and cause no request.
                if (string.IsNullOrEmpty(itemIfood.productCode))
                    continue;

                // Value and original value both come from the same price cast to decimal, and the
                // index is set to int.MaxValue.
                item = new CategoryItem()
                {
                    productId = itemIfood.productCode,
                    price = Price.Criar().ComValue((decimal)itemIfood.price).ComOriginalValue((decimal)itemIfood.price),
                    index = int.MaxValue
                };
                lsItens.Add(item);
                // lsItens is created before the loop and never cleared, so the request for the
                // third kept entry carries all three items collected so far, sent under that
                // entry's own catalog and category ids.
                await this._ApiIfood.GetAsync<AssociateItems, string>(AssociateItems.Criar().ComMerchantId(merchantId).ComCatalogId(itemIfood.catalogId).ComCategoryId(itemIfood.categoryId).ComListItems(lsItens));
            }

            return null;
        }
        public async Task<DEditItens> EditarItensOpcoes(DEditItens crLoja, string merchantId)
        {
            crLoja = crLoja ?? new DEditItens();
            merchantId = merchantId ?? string.Empty;
            CreateOption item = new CreateOption();
            List<CreateOption> lsItens = new List<CreateOption>();

            foreach (var itemIfood in crLoja.itensDeOpcoes)
            {
                if (string.IsNullOrEmpty(itemIfood.productCode))
                    continue;

                // The option carries the merchantId argument, which becomes an empty string when
                // null was passed.
                item = CreateOption.Criar()
                                                        .ComMerchantId(merchantId)
                                                        .ComOptionGroupId(itemIfood.optionGroupId)
                                                        .ComProductId(itemIfood.productCode)
                                                        .ComStatus(itemIfood.status)
                                                        .ComPrice(Price.Criar().ComValue((decimal)itemIfood.price).ComOriginalValue((decimal)itemIfood.price))
                                                        .ComExternalCode(itemIfood.externalCode)
                                                        .ComIndex(int.MaxValue);
                lsItens.Add(item);
            }
            // When every entry lacked a productCode, the method returns before any delete or
            // association is sent.
            if (lsItens.Count <= 0)
                return null;

            // pega os codigos antigo para deletar e depois adicionar de novo
            foreach (var item1 in lsItens)
            {
                // Every deletion is awaited before the first association starts, using the
                // merchant, group and option ids held in each built CreateOption.
                await this._ApiIfood.GetAsync<DeleteOption, string>(DeleteOption.Criar().ComMerchantId(item1.merchantId).ComOptionGroupId(item1.optionGroupId).ComOptionId(item1.optionId));
            }

            foreach (var item1 in lsItens)
            {
                // The association takes its merchant id from crLoja.through instead of the
                // merchantId argument, and reuses the int.MaxValue index set when the option was
                // built.
                string responseAssociateOptions = await this._ApiIfood.GetAsync<ItensOpcoes.AssociateOptions, string>(ItensOpcoes.AssociateOptions.Criar()
                                                            .ComOptionIndex(item1.index)
                                                            .ComMerchantId(crLoja.through.ToStr())
                                                            .ComOptionGroupId(item1.optionGroupId)
                                                            .ComProductId(item1.productId));
            }

            return null;
        }

    }
}
