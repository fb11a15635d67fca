/*
 * Pushes quick-menu data (MenuRapido and its items) into an iFood catalog through the Rl8L1l5XaI
 * client, which the instance methods use for both the remote API and local repositories.
 * AtualizarPrecos drives the main run: it checks the merchant, repairs or prunes existing catalog
 * entries, refreshes categories, deletes and recreates products, builds one category per active
 * menu with tagged items and hybrid products from predefinitions, commits local changes, and
 * finally makes sure each menu's category exists. MontarItemApi, EstoqueParaIfood and the
 * observation and hybrid helpers build the payloads that these flows send. GUID_ORIGEM and TIPO
 * tags written on items are what later runs match against to find, rename or delete them.
 */
namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Log;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ListSkuAssociations;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Merchants;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionApi;
    using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
    using MoreLinq;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading.Tasks;

    public partial class ApiIfoodServiceMenu : IDisposable
    {
        /// <summary>
        /// The constructor only runs iVMfQqNaHa, so anything that method prepares is in place
        /// before any member that uses Rl8L1l5XaI is called.
        /// </summary>
        public ApiIfoodServiceMenu()
        {
            this.iVMfQqNaHa();
        }

        /// <summary>
        /// Returns the category of the catalog's desktop-items entry whose id equals the menu's
        /// Guid, creating it when absent. A missing desktop-items entry throws rather than
        /// returning null, so callers never receive a null category.
        /// </summary>
        private async Task<Category> ObterCategoriaMenu(Aggregates.CadastrosAgg.MenusRapido.MenuRapido menu, Catalog catalog)
        {
            // The same lookup is made by SincronizarItensCategoria and AtualizarPrecos; all of
            // them anchor their categories under the entry identified by
            // Constants.CategoriaItensDesktopGuid.
            var item = await this.Rl8L1l5XaI.Catalogs.BuscarItensCategoriaZenrizoItem(catalog, Constants.CategoriaItensDesktopGuid);

            if (item == null)
                throw new InvalidOperationException($"É necessário criar a categoria \"{Constants.CategoriaItensDesktopNome}\" no CAT. Recomendamos criar ela após realizar a integração pelo ERP, caso contrário ela será resetada quando atualizar o CAT.");

            var categories = await this.Rl8L1l5XaI.Catalogs.RetrieveCatalogItemsAsync(catalog, item);

            // Matching is on the menu Guid in string form against the category id, not on the
            // description.
            var category = categories.FirstOrDefault(c => c.id == menu.Guid.ToString());

            if (category == null)
            {
                // The new category gets the menu description only; order and status are set
                // elsewhere through AtualizarCategoria.
                category = await this.Rl8L1l5XaI.Categories.Create(new CreateCategory { description = menu.Descricao }, catalog, item);

                // Any failure registering the merchant category is swallowed, so a created
                // category is still returned and used even if this step fails.
                try
                {
                    // The menu's Ordem is sent as the categoryId under the fixed
                    // Constants.CategoryId_Menus group.
                    await this.Rl8L1l5XaI.MerchantsCategories.Create(new CreateMerchantCategory
                    {
                        available = true,
                        status = "AVAILABLE",
                        categoryId = menu.Ordem
                    }, Constants.CategoryId_Menus);
                }
                catch { }
            }

            // The association is sent for both found and newly created categories whenever the
            // flag is set; its own id and its single SKU id are both the category id.
            if (Constants.GerarSkuAssociations)
                await this.Rl8L1l5XaI.ListSkusAssociations.Create(
                    this.Rl8L1l5XaI.ProductsMerchants.GetMerchantId(),
                    new CreateListSkuAssociations
                    {
                        type = "CATEGORY",
                        id = category.id,
                        skus = new List<ListSkuAssociationsSku>
                        {
                            new ListSkuAssociationsSku
                            {
                                id = category.id
                            }
                        }
                    }
                );

            return category;
        }

        /// <summary>
        /// Reconciles the products of one category with the menu's items: unless the configuration
        /// says to deactivate only disabled items, it first rewrites the category from the menu,
        /// then per item either creates a missing product or renames existing ones, with a separate
        /// path for items marked NaoIntegrar.
        /// </summary>
        private async Task SincronizarItensCategoria(Aggregates.CadastrosAgg.MenusRapido.MenuRapido menu, Catalog catalog, Category category)
        {
            var tituloIntegracaoIfood = this.Rl8L1l5XaI.Configuracoes.Ifood.TituloDescricaoItensIfood;

            var item = await this.Rl8L1l5XaI.Catalogs.BuscarItensCategoriaZenrizoItem(catalog, Constants.CategoriaItensDesktopGuid);

            // categoryItens is fetched once and reused for every menu item, so products created
            // inside the loop are not visible to later iterations.
            var categoryItens = await this.Rl8L1l5XaI.Items.RetrieveItemsCategoriesAsync(category, item);

            // AtualizarCategoria builds its update entirely from the menu, so the text passed here
            // is not sent.
            if (!this.Rl8L1l5XaI.Configuracoes.Ifood.InativarSomenteItensDesativados)
                await this.AtualizarCategoria(menu, catalog, category, "Item não consta mais no cardápio");

            foreach (var guidItem in menu.Itens)
            {
                if (guidItem.TipoDescricaoItemIfood != TipoDescricaoItens.NaoIntegrar)
                {
                    // Items are linked back to the menu item by a GUID_ORIGEM tag whose value is
                    // the menu item Guid; items without tags are ignored.
                    var itensProduto = categoryItens.Where(x => x.tags != null && x.tags.ToList().Any(t => t.key == "GUID_ORIGEM" && t.value == guidItem.Guid.ToString())).ToList();
                    // Several catalog entries can point at the same product, so duplicates are
                    // collapsed on productId before renaming.
                    itensProduto = itensProduto.DistinctBy(x => x.productId).ToList();

                    string descricaoItem = guidItem.ProdutoServicoEmpresa.DescricaoTela;

                    // Combinacao items are named from DescricaoTela, falling back to Descricao
                    // when it is null or empty, followed by the configured title; e.g. "Pizza"
                    // plus title "Combo" gives "Pizza Combo".
                    if (guidItem.TipoDescricaoItemIfood == TipoDescricaoItens.Combinacao)
                        descricaoItem = $"{(string.IsNullOrEmpty(guidItem.ProdutoServicoEmpresa.DescricaoTela) ? guidItem.ProdutoServicoEmpresa.Descricao : guidItem.ProdutoServicoEmpresa.DescricaoTela)} {tituloIntegracaoIfood}";
                    else
                    {
                        // This replaces the list built above, so for non-Combinacao items only
                        // entries tagged with the literal suffix "-*" count and the productId
                        // de-duplication is not applied. The value is compared with ==, so "*" is
                        // not a wildcard.
                        itensProduto = categoryItens.Where(x => x.tags != null && x.tags.ToList().Any(t => t.key == "GUID_ORIGEM" && t.value == $"{guidItem.Guid.ToString()}-*")).ToList();
                        descricaoItem = guidItem.ProdutoServicoEmpresa.Descricao;
                    }

                    // With no matching catalog entry the product is created from the menu item's
                    // product instead of being renamed.
                    if (!itensProduto.Any())
                        await this.CriarProdutoComObservacao(null, guidItem.ProdutoServicoEmpresa, descricaoItem);
                    else
                        foreach (var produto in itensProduto)
                        {
                            // All products of the same grade as the menu item's product are
                            // loaded, with Guid.Empty as the second filter value.
                            var produtoFilter = new Aggregates.CadastrosAgg.ProdutosServicos.Grades.ProdutoUnidadeGrade(guidItem.ProdutoServicoEmpresa.Guid, Guid.Empty);
                            var produtoServicoEmpresa = this.Rl8L1l5XaI.ProdutosServicos.ListarPorFiltros((produtoFilter, TipoCadastro.Produto));
                            // prod keeps only master products that are not offered as an option;
                            // the checks below branch on whether it is empty and on the grade
                            // size.
                            var prod = produtoServicoEmpresa.Where(x => x.Produto.EhMaster == true && !x.Produto.IncluircComoOpcaoAoVenderOrefil).ToList();
                            // For Combinacao the composed name from above is used; every other
                            // type uses the plain Descricao.
                            var descricao = guidItem.TipoDescricaoItemIfood == TipoDescricaoItens.Combinacao ? descricaoItem : guidItem.ProdutoServicoEmpresa.Descricao;

                            // Grade with several products but no eligible master: rename. Items of
                            // type Descricao are never renamed by any of these branches.
                            if (prod.Count == 0 && produtoServicoEmpresa.Count > 1 && guidItem.TipoDescricaoItemIfood != TipoDescricaoItens.Descricao)
                            {
                                await this.Rl8L1l5XaI.ProductsMerchants.UpdateName(new UpdateProductMerchantName { name = descricao }, produto.productId);
                                await this.Rl8L1l5XaI.ProductsMerchants.UpdateDescription(new UpdateProductMerchantDescription { description = descricao }, produto.productId);
                            }

                            // These rename branches are not exclusive; when more than one
                            // condition holds, the same name and description are sent again for
                            // the same product.
                            if (prod.Count != 0 && guidItem.ProdutoServicoEmpresa.Produto.EhMaster && guidItem.TipoDescricaoItemIfood != TipoDescricaoItens.Descricao)
                            {
                                await this.Rl8L1l5XaI.ProductsMerchants.UpdateName(new UpdateProductMerchantName { name = descricao }, produto.productId);
                                await this.Rl8L1l5XaI.ProductsMerchants.UpdateDescription(new UpdateProductMerchantDescription { description = descricao }, produto.productId);
                            }

                            // A grade of exactly one product whose own product is a master is
                            // renamed as well.
                            if (produtoServicoEmpresa.Count() == 1 && guidItem.ProdutoServicoEmpresa.Produto.EhMaster && guidItem.TipoDescricaoItemIfood != TipoDescricaoItens.Descricao)
                            {
                                await this.Rl8L1l5XaI.ProductsMerchants.UpdateName(new UpdateProductMerchantName { name = descricao }, produto.productId);
                                await this.Rl8L1l5XaI.ProductsMerchants.UpdateDescription(new UpdateProductMerchantDescription { description = descricao }, produto.productId);
                            }

                            // A master with no eligible master in its grade is recreated when the
                            // grade also has no non-master product, then renamed unless the type
                            // is Descricao.
                            if (guidItem.ProdutoServicoEmpresa.Produto.EhMaster && !prod.Any())
                            {
                                if (!produtoServicoEmpresa.Any(x => x.Produto.EhMaster == false))
                                {
                                    await this.CriarProdutoComObservacao(null, guidItem.ProdutoServicoEmpresa, descricaoItem);
                                }
                                if (guidItem.TipoDescricaoItemIfood != TipoDescricaoItens.Descricao)
                                {
                                    await this.Rl8L1l5XaI.ProductsMerchants.UpdateName(new UpdateProductMerchantName { name = descricao }, produto.productId);
                                    await this.Rl8L1l5XaI.ProductsMerchants.UpdateDescription(new UpdateProductMerchantDescription { description = descricao }, produto.productId);
                                }
                            }

                            // A non-master is renamed only when no other non-master in the grade
                            // has a Produto.Guid different from the menu item Guid.
                            if (!guidItem.ProdutoServicoEmpresa.Produto.EhMaster && !produtoServicoEmpresa.Any(x => x.Produto.EhMaster == false && x.Produto.Guid != guidItem.Guid) && guidItem.TipoDescricaoItemIfood != TipoDescricaoItens.Descricao)
                            {
                                await this.Rl8L1l5XaI.ProductsMerchants.UpdateName(new UpdateProductMerchantName { name = descricao }, produto.productId);
                                await this.Rl8L1l5XaI.ProductsMerchants.UpdateDescription(new UpdateProductMerchantDescription { description = descricao }, produto.productId);
                            }
                        }
                }
                else
                {
                    // NaoIntegrar items: the product is reloaded by Guid and handled differently
                    // depending on whether it is offered as an option.
                    var prodEnconplementaria = this.Rl8L1l5XaI.ProdutosServicos.RetrouveEntityPorGuid(guidItem.ProdutoServicoEmpresa.Guid);

                    if (prodEnconplementaria.Produto.IncluircComoOpcaoAoVenderOrefil == true)
                    {
                        // Option products are matched by their product Guid plus the literal "-*"
                        // suffix, not by the menu item Guid.
                        var itensProduto = categoryItens.Where(x => x.tags != null && x.tags.ToList().Any(t => t.key == "GUID_ORIGEM" && t.value == $"{guidItem.ProdutoServicoEmpresa.Guid}-*")).ToList();
                        string descricaoItem = guidItem.ProdutoServicoEmpresa.Descricao;

                        if (!itensProduto.Any())
                            await this.CriarProdutoComObservacao(null, guidItem.ProdutoServicoEmpresa, descricaoItem);
                        else
                            foreach (var produto in itensProduto)
                            {
                                // Name and description are only touched when the current
                                // description details differ from Descricao, which avoids
                                // rewriting unchanged entries.
                                if (guidItem.TipoDescricaoItemIfood == TipoDescricaoItens.Descricao && produto.description.details != descricaoItem)
                                {
                                    await this.AtualizarCategoria(menu, catalog, category, guidItem.ProdutoServicoEmpresa.Descricao);
                                    // The option's ProdutoBaseVenda grade is loaded so that its
                                    // eligible master products can be recreated with their
                                    // DescricaoTela.
                                    var filtro = new Aggregates.CadastrosAgg.ProdutosServicos.Grades.ProdutoUnidadeGrade(guidItem.ProdutoServicoEmpresa.Produto.ProdutoBaseVenda, Guid.Empty);
                                    var produtoServicoPai = this.Rl8L1l5XaI.ProdutosServicos.ListarPorFiltros((filtro, TipoCadastro.Produto));

                                    foreach (var issuePai in produtoServicoPai.Where(x => x.Produto.EhMaster == true && !x.Produto.IncluircComoOpcaoAoVenderOrefil).ToList())
                                    {
                                        await this.CriarProdutoComObservacao(null, issuePai, issuePai.DescricaoTela);
                                    }
                                }
                                else if (guidItem.TipoDescricaoItemIfood != TipoDescricaoItens.Descricao && produto.description.details != descricaoItem)
                                {
                                    await this.Rl8L1l5XaI.ProductsMerchants.UpdateName(new UpdateProductMerchantName { name = descricaoItem }, produto.productId);
                                    await this.Rl8L1l5XaI.ProductsMerchants.UpdateDescription(new UpdateProductMerchantDescription { description = descricaoItem }, produto.productId);
                                }
                            }
                    }
                    else
                        await this.CriarProdutoComObservacao(null, guidItem.ProdutoServicoEmpresa, guidItem.ProdutoServicoEmpresa.DescricaoTela);
                }
            }
        }

        /// <summary>
        /// Sends the menu's description, order and status to the category; Ativo maps to "ACTIVE"
        /// and every other status to "INACTIVE". The nome argument takes no part in the request.
        /// </summary>
        private async Task<Category> AtualizarCategoria(Aggregates.CadastrosAgg.MenusRapido.MenuRapido menu, Catalog catalog, Category category, string nome)
        {
            return await this.Rl8L1l5XaI.Categories.UpdateGeral(new UpdateCategory
            {
                description = menu.Descricao,
                order = menu.Ordem,
                status = menu.Status == StatusMenuRapido.Ativo ? "ACTIVE" : "INACTIVE"
            }, catalog, category);
        }

        /// <summary>
        /// For each item, deletes the remote products of its own Guid and of related Guids (grade
        /// members, option base products, complement groups), then recreates its product when
        /// criarNovos is true. Items that are not Ativo are only deleted.
        /// </summary>
        private async Task RecriarProdutos(IEnumerable<Aggregates.CadastrosAgg.MenusRapido.ItemMenuRapido> itens, bool criarNovos = true)
        {
            foreach (var menuRapidoItem in itens)
            {
                if (menuRapidoItem.Status == StatusMenuRapido.Ativo)
                {
                    // An item with an empty Guid gets one assigned before its related products are
                    // collected.
                    if (menuRapidoItem.Guid == Guid.Empty)
                        menuRapidoItem.DefinirProdutoGuid();

                    List<Guid> guids = new List<Guid>();
                    try
                    {
                        //Identifica guids do item, relacionados a grade, complementos..
                        var produtoFilter = new ProdutoUnidadeGrade(menuRapidoItem.ProdutoServicoEmpresa.Guid, Guid.Empty);
                        // Only master products of the item's grade that are not offered as options
                        // count as the base for complement groups.
                        var produtoEmpresa = this.Rl8L1l5XaI.ProdutosServicos.ListarPorFiltros((produtoFilter, TipoCadastro.Produto)).Where(x => x.Produto.EhMaster == true && !x.Produto.IncluircComoOpcaoAoVenderOrefil).ToList();

                        var grupoEnconplemetaria = this.Rl8L1l5XaI.GruposComplementarias.ListarPorGuids(produtoEmpresa.Where(x => x.GrupoComplementariaGuid != null).Select(x => x.GrupoComplementariaGuid.Value));

                        // When the item itself is an option, the eligible masters of its
                        // ProdutoBaseVenda grade are also deleted, since they carry it.
                        if (menuRapidoItem.ProdutoServicoEmpresa.Produto.IncluircComoOpcaoAoVenderOrefil == true)
                            guids.AddRange(this.Rl8L1l5XaI.ProdutosServicos.ListarPorFiltros((new ProdutoUnidadeGrade(menuRapidoItem.ProdutoServicoEmpresa.Produto.ProdutoBaseVenda, Guid.Empty), TipoCadastro.Produto)).Where(x => x.Produto.EhMaster == true && !x.Produto.IncluircComoOpcaoAoVenderOrefil).Select(x => x.Guid).ToList());

                        // If any grade member is a non-master, non-option child of a grade, the
                        // non-master products of the first member's grade are added. This uses the
                        // first member, not the one that matched.
                        if (produtoEmpresa.Any(x => x.ProdutoGradeServicoEmpresaGuid != null && x.Produto.EhMaster == false && x.Produto.IncluircComoOpcaoAoVenderOrefil == false))
                            guids.AddRange(this.Rl8L1l5XaI.ProdutosServicos.ListarPorFiltros((new ProdutoUnidadeGrade(produtoEmpresa.FirstOrDefault().ProdutoGradeServicoEmpresa.Produto.Guid, Guid.Empty), TipoCadastro.Produto)).Where(x => x.Produto.EhMaster == false && !x.Produto.IncluircComoOpcaoAoVenderOrefil).Select(x => x.Guid).ToList());

                        // Product Guids listed in the complement groups, and then the grade-master
                        // lists, are added; null lists count as empty.
                        if (grupoEnconplemetaria.Any(x => !x.ListaDeProdutoServicoEmpresaGuid.IsNullOrEmpty()))
                            guids.AddRange(grupoEnconplemetaria.SelectMany(x => HelperIEnumerable.ToListEmptyWhenNull(x.ListaDeProdutoServicoEmpresaGuid)).ToList());

                        if (grupoEnconplemetaria.Any(x => !x.ListaDeProdutoGradeMaterServicoEmpresaGuid.IsNullOrEmpty()))
                            guids.AddRange(grupoEnconplemetaria.SelectMany(x => HelperIEnumerable.ToListEmptyWhenNull(x.ListaDeProdutoGradeMaterServicoEmpresaGuid)).ToList());
                    }
                    catch (Exception) { }

                    foreach (var guid in guids)
                    {
                        await this.RemoverProdutoPorGuid(guid);
                    }


                    // The item's own product is always deleted after the related ones and before
                    // recreation, so recreation never meets an existing entry for that Guid.
                    await this.RemoverProdutoPorGuid(menuRapidoItem.ProdutoServicoEmpresa.Guid);

                    if (criarNovos)
                    {
                        try
                        {
                            // Creation failures are ignored, so one bad item does not stop the
                            // rest of the list.
                            await this.CriarProduto(menuRapidoItem.ProdutoServicoEmpresa, menuRapidoItem.ProdutoServicoEmpresa.DescricaoTela);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else await this.RemoverProdutoPorGuid(menuRapidoItem.ProdutoServicoEmpresa.Guid);
            }
        }

        /// <summary>
        /// Builds the create payload for one product: observacao becomes the description,
        /// descricaoTela the name, and the ProdutoServicoEmpresaGuid string serves as external,
        /// integration and PDV code alike.
        /// </summary>
        private CreateItemApiItem MontarItemApi(Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ProdutoEmpresa produtoEmpresa, string descricaoTela, string observacao)
        {
            // A missing sale price becomes 0.
            decimal valor = produtoEmpresa.ProdutoServicoEmpresa.PrecoVenda.GetValueOrDefault();
            decimal valorPromocional = produtoEmpresa.ProdutoServicoEmpresa.PrecoPromocional;

            var itemApiItem = new CreateItemApiItem()
                .WithDescription(observacao)
                .WithName(descricaoTela)
                .WithExternalCode(produtoEmpresa.ProdutoServicoEmpresaGuid.ToString())
                .WithIntegrationCode(produtoEmpresa.ProdutoServicoEmpresaGuid.ToString())
                .WithPdvIntegrationCode(produtoEmpresa.ProdutoServicoEmpresaGuid.ToString())
                .WithAvailable(true);

            // Without an image the name is empty, so the URL ends in "/" after the product Guid.
            string nomeImagem = produtoEmpresa.ProdutoServicoEmpresa.Imagem?.Nome ?? "";

            return (CreateItemApiItem)itemApiItem
                .WithImage(new CreateItemApiImage($"{Constants.BaseURLImagensZenrizo}/{produtoEmpresa.ProdutoServicoEmpresa.Guid}/{nomeImagem}", false))
                .WithPrice(new CreateItemApiPrices(valor).ComPromotionPrice(valorPromocional < valor ? valorPromocional : valor))
                .WithStock(new CreateItemApiStock().WithQuantity(EstoqueParaIfood(produtoEmpresa.QuantidadeEstoque.GetValueOrDefault())))
                .WithChannel("ifood-app");
        }

        /// <summary>
        /// Appends one line to Logs/iFood/sync.log next to the running executable, creating the
        /// folder when needed. Each line starts with a time of day only, with no date. Any I/O
        /// error is swallowed so logging never breaks a sync.
        /// </summary>
        private static void GravarLog(object message)
        {
            try
            {
                var log = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "Logs", "iFood");
                if (!Directory.Exists(log))
                    Directory.CreateDirectory(log);

                File.AppendAllText(Path.Combine(log, "sync.log"), $"{DateTime.Now.ToString("HH:mm:ss.fff")}  {message}{Environment.NewLine}");
            }
            catch (Exception) { }
        }

        private static string ObterPrimeiroCanal(IEnumerable<ItemApi> itens)
        {
            // Null item lists and null channel lists count as empty; the result is the first
            // channel found across all items, or null when there is none.
            var nomes = HelperIEnumerable.ToListEmptyWhenNull(itens).SelectMany(a => a.channels ?? new List<string>()).FirstOrDefault();
            return nomes;
        }

        /// <summary>
        /// A 13-character value gets a leading "0" to make 14 characters; any other length is
        /// returned as is, and a null value throws.
        /// </summary>
        private static string CompletarCodigoBarras(string value)
        {
            if (value.Length == 13)
                value = $"0{value}";

            return value;
        }

        /// <summary>
        /// Joins the fields that describe an item's content with "|" to fingerprint it. Null fields
        /// (such as a missing contract) become empty segments, so the position of each field stays
        /// fixed.
        /// </summary>
        private static string CalcularHashConteudo(CreateItemApiItem item)
        {
            // Prices and stock use the invariant culture so the text, and therefore the hash, is
            // the same on machines with different regional settings.
            var conteudo = String.Join("|", new string[] {
                item.externalCode,
                item.name,
                item.description,
                item.available.ToString(),
                item.@contract?.type,
                item.@contract?.code,
                item.@contract?.quantity.ToString(),
                item.@contract?.itemExternal?.@class,
                item.@contract?.itemExternal?.subclass,
                item.@contract?.itemExternal?.value,
                item.price?.value.ToString(CultureInfo.InvariantCulture),
                item.price?.promotionPrice?.ToString(CultureInfo.InvariantCulture),
                item.@stock?.quantity.ToString(CultureInfo.InvariantCulture),
                item.channels.IsNullOrEmpty() ? string.Empty : string.Join(",", item.channels)
            });

            // The joined content is also written to the console before hashing.
            Console.WriteLine("hash-conteudo: [" + conteudo + "]");

            return conteudo.ComputeSha256Hash();
        }

        /// <summary>
        /// SHA-256 over the UTF-8 bytes, returned as 64 uppercase hex characters with
        /// BitConverter's dashes removed.
        /// </summary>
        private static string CalcularSha256(string content)
        {
            using (SHA256 sha256Hash = SHA256.Create())
            {
                return BitConverter.ToString(sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(content))).Replace("-", string.Empty);
            }
        }

        /// <summary>
        /// Converts a stock figure to iFood's integer quantity: negatives become 0, fractions are
        /// truncated toward zero, and anything above int.MaxValue saturates. For example -2 gives
        /// 0, 3.9 gives 3, and 5,000,000,000 gives 2147483647.
        /// </summary>
        public static int EstoqueParaIfood(decimal estoque)
        {
            if (estoque < decimal.Zero)
                return 0;

            if (!(estoque > new decimal(int.MaxValue)))
            {
                return (int)Math.Truncate(estoque);
            }

            return int.MaxValue;
        }

        /// <summary>
        /// Appends the observation for iFood to the product's name. This applies only when the
        /// local Observacao is non-empty and contains neither Constants.EstadoOrigem nor
        /// Constants.EstadoDestino; otherwise the name comes back unchanged.
        /// </summary>
        private async Task<string> MontarNomeComObservacao(Product product, Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            string value = string.Empty;

            if (!produtoServicoEmpresa.Observacao.IsNullOrEmpty() && !produtoServicoEmpresa.Observacao.Contains(Constants.EstadoOrigem) && !produtoServicoEmpresa.Observacao.Contains(Constants.EstadoDestino))
            {
                var filter = new ProdutoUnidadeGrade(produtoServicoEmpresa.Produto.Guid, Guid.Empty);

                var products = this.Rl8L1l5XaI.ProdutosServicos.ListarPorFiltros((filter, TipoCadastro.Produto));

                // As a side effect the passed product's tags are cleared whenever an observation
                // applies.
                product.tags = new TagProduct[] { };

                if (produtoServicoEmpresa.Produto.EhMaster)
                {
                    // For a master, the grade products that are not options are tried in order.
                    // The first empty observation stops with no suffix, the first non-empty one
                    // stops with "| " plus the text, and a null result moves on to the next
                    // product.
                    foreach (var produto in products.Where(x => !x.Produto.IncluircComoOpcaoAoVenderOrefil))
                    {
                        string observacao = this.Rl8L1l5XaI.ProdutoEmpresa.ObservacaoParaIfood(produtoServicoEmpresa.Guid.ToString(), produto);

                        if (observacao == "")
                        {
                            value = $"{observacao}";
                            break;
                        }

                        if (!observacao.IsNullOrEmpty() && !produtoServicoEmpresa.Observacao.Contains(Constants.EstadoOrigem) && !produtoServicoEmpresa.Observacao.Contains(Constants.EstadoDestino))
                        {
                            value = $"| {observacao}";
                            break;
                        }
                    }
                }
                else
                {
                    // For a non-master a single observation is asked for, keyed by its
                    // ProdutoBaseVenda.
                    string observacao = this.Rl8L1l5XaI.ProdutoEmpresa.ObservacaoParaIfood(produtoServicoEmpresa.Produto.ProdutoBaseVenda.ToString(), produtoServicoEmpresa);

                    if (observacao == "")
                    {
                        value = $"{observacao}";
                    }

                    if (!observacao.IsNullOrEmpty() && !produtoServicoEmpresa.Observacao.Contains(Constants.EstadoOrigem) && !produtoServicoEmpresa.Observacao.Contains(Constants.EstadoDestino))
                    {
                        value = $"| {observacao}";
                    }
                }
                // The result always has a space after the name, even with no suffix: name "Pizza"
                // and observation "sem cebola" give "Pizza | sem cebola", while an empty value
                // gives "Pizza ".
                return $"{product.name} {value}";
            }
            return product.name;
        }

        /// <summary>
        /// Works out the same observation suffix as MontarNomeComObservacao and passes it to
        /// SalvarProdutoHibrido as "descricaoTela suffix", with no predefinition. descricaoTela is
        /// only used when an observation applies; otherwise null is passed as the text.
        /// </summary>
        private async Task<Product> CriarProdutoComObservacao(Product produtoIfood, Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa produtoServicoEmpresa, string descricaoTela)
        {
            string value = string.Empty;
            if (!produtoServicoEmpresa.Observacao.IsNullOrEmpty() && !produtoServicoEmpresa.Observacao.Contains(Constants.EstadoOrigem) && !produtoServicoEmpresa.Observacao.Contains(Constants.EstadoDestino))
            {
                var filter = new ProdutoUnidadeGrade(produtoServicoEmpresa.Produto.Guid, Guid.Empty);

                var products = this.Rl8L1l5XaI.ProdutosServicos.ListarPorFiltros((filter, TipoCadastro.Produto));

                // produtoIfood may be null here, as every caller in this file passes, so its tags
                // are cleared only when an object is given.
                if (produtoIfood != null)
                    produtoIfood.tags = new TagProduct[] { };

                if (produtoServicoEmpresa.Produto.EhMaster)
                {
                    foreach (var produto in products.Where(x => x.Produto.IncluircComoOpcaoAoVenderOrefil == false))
                    {
                        string observacao = this.Rl8L1l5XaI.ProdutoEmpresa.ObservacaoParaIfood(produtoServicoEmpresa.Guid.ToString(), produto);

                        if (observacao == "")
                        {
                            value = $"{observacao}";

                            break;
                        }

                        if (!observacao.IsNullOrEmpty() && !produtoServicoEmpresa.Observacao.Contains(Constants.EstadoOrigem) && !produtoServicoEmpresa.Observacao.Contains(Constants.EstadoDestino))
                        {
                            value = $"| {observacao}";
                            break;
                        }
                    }
                }
                else
                {
                    string observacao = this.Rl8L1l5XaI.ProdutoEmpresa.ObservacaoParaIfood(produtoServicoEmpresa.Produto.ProdutoBaseVenda.ToString(), produtoServicoEmpresa);

                    if (observacao == "")
                    {
                        value = $"{observacao}";
                    }

                    if (!observacao.IsNullOrEmpty() && !produtoServicoEmpresa.Observacao.Contains(Constants.EstadoOrigem) && !produtoServicoEmpresa.Observacao.Contains(Constants.EstadoDestino))
                    {
                        value = $"| {observacao}";
                    }
                }
                // The composed text goes into SalvarProdutoHibrido's observacao parameter, which
                // it appends to the predefinition description.
                return await this.SalvarProdutoHibrido(produtoIfood, $"{descricaoTela} {value}", null);
            }
            return await this.SalvarProdutoHibrido(produtoIfood, null, null);
        }

        /// <summary>
        /// Chooses the suffix for a hybrid product: " | observacao" when the observation is usable
        /// (non-empty and free of the origin or destination markers) and the predefinition has at
        /// least one item; in every other case no suffix. For example "sem gelo" gives " | sem
        /// gelo".
        /// </summary>
        private async Task<Product> CriarProdutoHibrido(string observacao, Aggregates.CadastrosAgg.MenusRapido.PredefinicaoMenuRapido predefinicaoMenu)
        {
            string value = string.Empty;
            if (!string.IsNullOrEmpty(observacao) && !observacao.Contains(Constants.EstadoOrigem) && !observacao.Contains(Constants.EstadoDestino))
            {
                if (predefinicaoMenu.Itens.Select(x => x.ProdutoServicoEmpresaGuid).Count() > 0)
                {
                    value = $" | {observacao}";

                    return await this.SalvarProdutoHibrido(null, value, predefinicaoMenu);
                }
                return await this.SalvarProdutoHibrido(null, null, predefinicaoMenu);
            }

            return await this.SalvarProdutoHibrido(null, null, predefinicaoMenu);
        }

        /// <summary>
        /// Computes how many hybrid units can be sold, then creates the product either from scratch
        /// or from the given one. It returns the created product, or null after logging any error
        /// other than RESOURCE_ALREADY_EXISTS.
        /// </summary>
        private async Task<Product> SalvarProdutoHibrido(Product produtoIfood, string observacao, Aggregates.CadastrosAgg.MenusRapido.PredefinicaoMenuRapido predefinicaoMenu)
        {
            // The running availability starts at decimal.MaxValue so the first priced component
            // sets it.
            decimal disponibilidadeHibrida = predefinicaoMenu == null ? default : decimal.MaxValue;

            // Only components with a positive unit price count. Each one takes the minimum of its
            // sellable count and the running value divided by its quantity. Tracing it: start at
            // max; A (qty 2, can sell 10) gives min(10, max/2) = 10; B (qty 3, can sell 7) gives
            // min(7, 10/3) = 3.33. A quantity of zero makes the decimal division throw.
            predefinicaoMenu.Itens.ToList().ForEach(x => disponibilidadeHibrida = x.ValorUnitario.HasValue && x.ValorUnitario.Value > decimal.Zero ? Math.Min(this.Rl8L1l5XaI.ProdutoEmpresa.DevolveVezesPodeVenderHibrida(this.Rl8L1l5XaI.ProdutosServicos.PegarEntityPorGuid(x.ProdutoServicoEmpresaGuid)), disponibilidadeHibrida / x.Quantidade) : disponibilidadeHibrida);

            // 3.33 truncates to 3. With no priced components the value stays at decimal.MaxValue,
            // and EstoqueParaIfood turns it into int.MaxValue.
            disponibilidadeHibrida = Math.Truncate(disponibilidadeHibrida);
            disponibilidadeHibrida = EstoqueParaIfood(disponibilidadeHibrida);

            if (produtoIfood == null)
            {
                // A new payload is built from an empty ProdutoEmpresa: the name is the
                // predefinition description and the description is the observation text.
                produtoIfood = this.MontarItemApi(new ProdutoEmpresa(), predefinicaoMenu.Descricao, observacao: observacao);
                produtoIfood.tags = new TagProduct[] { };
                produtoIfood.stock.quantity = (int)disponibilidadeHibrida;
            }
            else
            {
                // An existing product gets the suffix glued to the description with no separator,
                // and both stock fields are set to the same integer.
                produtoIfood.name = predefinicaoMenu.Descricao + observacao;
                produtoIfood.stock.quantity = (int)disponibilidadeHibrida;
                produtoIfood.pdv.stockDisponivel = (int)disponibilidadeHibrida;
            }

            // The details are overwritten unless their HTML-stripped text already contains the
            // full name, so an existing longer text that includes it is kept.
            if (!produtoIfood.description.details.ExtractHMTLTextFromHTML().Contains(predefinicaoMenu.Descricao + observacao))
                produtoIfood.description.details = $"{predefinicaoMenu.Descricao + observacao}";

            try
            {
                return await this.Rl8L1l5XaI.Products.Create(produtoIfood);

            }
            catch (Exception e)
            {
                // A duplicate-resource error is rethrown as a new exception with only the message
                // plus a request to wait, which aborts the caller. Any other error is only logged.
                if (e.Message.Contains("code: RESOURCE_ALREADY_EXISTS"))
                    throw new Exception($"{e.Message} Por favor, aguarde alguns instantes para realizar uma nova integração");
                else
                    this.Rl8L1l5XaI.Log.New(e.Message);
            }

            return null;
        }

        /// <summary>
        /// Main synchronisation for a set of menus. It fixes external codes and deletes stale
        /// duplicates, rewrites categories found by description, recreates products, creates a
        /// category per active menu with tagged product items and hybrid items, commits local
        /// changes, and ends by ensuring each menu's category via ObterCategoriaMenu.
        /// </summary>
        public async virtual Task AtualizarPrecos(IEnumerable<Aggregates.CadastrosAgg.MenusRapido.MenuRapido> menus, bool criarNovos = true)
        {
            await this.Rl8L1l5XaI.Merchants.CheckMerchant();
            var map = new Dictionary<string, Guid?>();
            // Blocked items are excluded here and in every later step that uses itensValidos.
            var itensValidos = menus
                .SelectMany(a => a.Itens)
                .Where(a => a.Status != StatusMenuRapido.Bloqueado)
                .ToList();


            // Only stock-controlled products with no stock (zero, negative or missing) are
            // collected into the map.
            foreach (var menuRapidoItem in itensValidos.Where(a =>
                a.ProdutoServicoEmpresa != null &&
                    a.ProdutoServicoEmpresa.Produto.ControlaEstoque == true &&
                    a.ProdutoServicoEmpresa.QuantidadeEstoque.GetValueOrDefault() <= 0))
            {
                if (menuRapidoItem.TipoDescricaoItemIfood != TipoDescricaoItens.NaoIntegrar)
                {
                    if (menuRapidoItem.Guid == Guid.Empty)
                        menuRapidoItem.DefinirProdutoGuid();

                    // The key is the product Guid plus "-A". Its first occurrence maps to the
                    // Guid; a second occurrence sets it to null. So null marks a product that
                    // appears in two or more out-of-stock items.
                    var tagGuid = $"{menuRapidoItem.ProdutoServicoEmpresa.Guid}-A";

                    if (map.ContainsKey(tagGuid))
                        map[tagGuid] = null;
                    else
                        map.Add(tagGuid, menuRapidoItem.ProdutoServicoEmpresa.Guid);
                }
            }

            var catalog = await this.Rl8L1l5XaI.Catalogs.BuscarCatalogoZenrizo();

            var todosItens = this.Rl8L1l5XaI.Catalogs.RetrieveCatalogItems(catalog);

            foreach (var item in todosItens)
            {
                try
                {
                    // Codes starting with "#" carry a Guid in the 36 characters after it, which is
                    // copied into the integration and PDV codes. A code too short or not
                    // parseable, or a null code, throws and is swallowed by the empty catch.
                    if (item.externalCode.StartsWith("#"))
                    {
                        var guid = new Guid(item.externalCode.Substring(1, 36));

                        await this.Rl8L1l5XaI.Items.UpdateItemExternalCode(new UpdateItemExternalCode
                        {
                            integrationCode = guid.ToString(),
                            pdvIntegrationCode = guid.ToString()
                        }, item.id);
                    }
                }
                catch { }

                // Only entries carrying a TIPO tag are candidates. An entry is deleted when its
                // GUID_ORIGEM value is a map key flagged null; deletion errors are ignored.
                if (item.tags != null && item.tags.Any(x => x.key == "TIPO"))
                {
                    var tag = item.tags.FirstOrDefault(x => x.key == "GUID_ORIGEM");

                    if (tag != null && map.ContainsKey(tag.value) && map[tag.value] == null)
                    {
                        try
                        {
                            await this.Rl8L1l5XaI.Items.Delete(item);
                        }
                        catch { }
                    }
                }
            }

            foreach (var menu in menus)
            {
                var categoryName = menu.Descricao ?? "";
                int sufixoCategoryName = 0;
                Category category = null;

                // Finds an existing category by exact description. Each miss appends an increasing
                // number to the name built so far, so "Menu" becomes "Menu 1", then "Menu 1 2",
                // and so on. The loop ends only once a match is found.
                while (category == null)
                {
                    category = todosItens.FirstOrDefault(e => e.type == "CATEGORY" && e.description == categoryName)?.Let(e => new Category
                    {
                        id = e.id
                    });

                    sufixoCategoryName++;
                    categoryName += $" {sufixoCategoryName}";
                }

                if (!(category == null))
                    await this.AtualizarCategoria(menu, catalog, category, "Item não consta mais no cardápio");
            }



            // This second pass uses the same itensValidos for each active menu, so the removal and
            // recreation steps below repeat once per active menu.
            foreach (var menu in menus)
            {
                // With no valid items at all the method returns here, which also skips the final
                // ObterCategoriaMenu pass.
                if (!itensValidos.Any())
                    return;

                if (menu.Status == StatusMenuRapido.Ativo)
                {
                    foreach (var item in itensValidos)
                        if (item.Guid == Guid.Empty)
                            item.DefinirProdutoGuid();

                    // Holds one payload per product Guid, rebuilt for every menu. Menu items that
                    // share a product share one payload object, so tags from all of them build up
                    // on it.
                    var items = new Dictionary<Guid, CreateItemApiItem>();

                    this.Rl8L1l5XaI.ProdutosServicos.CarregarProdutosItensMenuRapido(itensValidos);

                    foreach (var menuRapidoItem in itensValidos.Where(a => a.ProdutoServicoEmpresa != null))
                    {
                        if (menuRapidoItem.ProdutoServicoEmpresa.Produto.IncluircComoOpcaoAoVenderOrefil == false)
                        {
                            var item = this.MontarItemApi(new ProdutoEmpresa { ProdutoServicoEmpresa = menuRapidoItem.ProdutoServicoEmpresa }, string.Empty, null);

                            // The existing remote product is removed before its payload is reused
                            // in the new category.
                            await this.RemoverProdutoPorGuid(menuRapidoItem.ProdutoServicoEmpresaGuid);

                            if (!items.ContainsKey(menuRapidoItem.ProdutoServicoEmpresa.Guid))
                                items.Add(menuRapidoItem.ProdutoServicoEmpresa.Guid, item);
                        }
                    }


                    //Primeiro deleta e depois cria, pois pode acontecer de descrições se repetirem (ex.: Ativo hoje = NomeProduto, Inativo ontem = NomeProduto

                    await this.RecriarProdutos(itensValidos.Where(x => x.Status == StatusMenuRapido.Ativo && x.TipoDescricaoItemIfood != TipoDescricaoItens.Combinacao && x.ProdutoServicoEmpresa != null).ToList());
                    // Recreation runs in two passes, non-Combinacao items first and Combinacao
                    // items second, following the order in the comment above.
                    await this.RecriarProdutos(itensValidos.Where(x => x.Status == StatusMenuRapido.Ativo && x.TipoDescricaoItemIfood == TipoDescricaoItens.Combinacao && x.ProdutoServicoEmpresa != null).ToList());

                    var item2 = await this.Rl8L1l5XaI.Catalogs.BuscarItensCategoriaZenrizoItem(catalog, Constants.CategoriaItensDesktopGuid);

                    //Categorias
                    if (menu.Ordem >= 0)
                    {
                        // A new category is created for every active menu with Ordem zero or
                        // above, under the same desktop-items entry.
                        var category = await this.Rl8L1l5XaI.Categories.Create(new CreateCategory { description = menu.Descricao }, catalog, item2);

                        try
                        {
                            await this.Rl8L1l5XaI.MerchantsCategories.Create(new CreateMerchantCategory
                            {
                                available = true,
                                status = "AVAILABLE",
                                categoryId = menu.Ordem
                            }, Constants.CategoryId_Menus);
                        }
                        catch { }

                        if (Constants.GerarSkuAssociations)
                            await this.Rl8L1l5XaI.ListSkusAssociations.Create(
                                this.Rl8L1l5XaI.ProductsMerchants.GetMerchantId(),
                                new CreateListSkuAssociations
                                {
                                    type = "CATEGORY",
                                    id = category.id,
                                    skus = new List<ListSkuAssociationsSku>
                                    {
                                        new ListSkuAssociationsSku
                                        {
                                            id = category.id
                                        }
                                    }
                                }
                            );

                        foreach (var menuItem in menu.Itens.Where(x => x.Status != Aggregates.CoreAgg.Enums.StatusMenuRapido.Bloqueado && x.ProdutoServicoEmpresa != null && x.ProdutoServicoEmpresa.Produto.IncluircComoOpcaoAoVenderOrefil == false))
                        {
                            // The key is always present: items came from the same unblocked,
                            // non-option set across all menus, and this menu's items are a subset
                            // of it.
                            var item = items[menuItem.ProdutoServicoEmpresa.Guid];

                            // These tags are how later runs find the entry: GUID_ORIGEM holds the
                            // menu item Guid, TIPO the numeric description type, and DISP the
                            // availability.
                            item.tags = item.tags.Add(new Tag { key = "GUID_ORIGEM", value = menuItem.Guid.ToString() });
                            item.tags = item.tags.Add(new Tag { key = "TIPO", value = ((int)menuItem.TipoDescricaoItemIfood).ToString() });
                            item.tags = item.tags.Add(new Tag { key = "DISP", value = menuItem.Disponibilidade.ToString() });
                            item.tags = item.tags.Add(new Tag { key = "GUID_PRODUTO_SERVICO_EMPRESA", value = menuItem.ProdutoServicoEmpresa.Guid.ToString() });

                            category.items.Add(item);


                            var predefinicaoMenuRapido = menuItem.PredefinicaoMenuRapidoGuid.HasValue ? this.Rl8L1l5XaI.PredefinicaoMenusRapido.RetrouveEntityPorGuid(menuItem.PredefinicaoMenuRapidoGuid.Value) : null;

                            // A predefined option whose predefinition has no iFood Guid yet, with
                            // availability 1 and a description, is created as an individual item
                            // first.
                            if (menuItem.TipoOpcao == TipoOpcaoItem.OpcaoPredefinida && predefinicaoMenuRapido != null && !predefinicaoMenuRapido.GuidIfood.HasValue && menuItem.Disponibilidade == 1 && !string.IsNullOrEmpty(predefinicaoMenuRapido.Descricao))
                            {
                                try
                                {
                                    var z = await this.Rl8L1l5XaI.Items.CreateItem(item);

                                    // Only the last item in the category is checked. It must carry
                                    // this product's integration code, or First throws; that
                                    // exception is caught below and logged.
                                    category.items.Skip(category.items.Count() - 1).First(x => x.pdv?.integrationCode == menuItem.ProdutoServicoEmpresa.Guid.ToString()).id = z.id;
                                }
                                catch (Exception e)
                                {
                                    if (e.Message.Contains("code: RESOURCE_ALREADY_EXISTS"))
                                        throw new Exception($"{e.Message} Por favor, aguarde alguns instantes para realizar uma nova integração");
                                    else
                                        this.Rl8L1l5XaI.Log.New(e.Message);
                                }
                            }
                        }

                        // Hybrid products for every unblocked menu item that has a predefinition,
                        // limited to items of the OpcaoPredefinida kind.
                        foreach (var menuItem in menu.Itens.Where(x => x.Status != Aggregates.CoreAgg.Enums.StatusMenuRapido.Bloqueado && x.PredefinicaoMenuRapido != null))
                        {
                            if (menuItem.TipoOpcao != TipoOpcaoItem.OpcaoPredefinida)
                                continue;

                            var disponibilidadeHibrida = int.MaxValue;

                            // Same availability rule as SalvarProdutoHibrido but in integers
                            // starting from int.MaxValue: each priced component takes the minimum
                            // of its sellable count and the running value over its quantity.
                            menuItem.PredefinicaoMenuRapido.Itens.ToList().ForEach(x => disponibilidadeHibrida = x.ValorUnitario.HasValue && x.ValorUnitario.Value > decimal.Zero ? (int)Math.Min(this.Rl8L1l5XaI.ProdutoEmpresa.DevolveVezesPodeVenderHibrida(x.ProdutoServicoEmpresaGuid), disponibilidadeHibrida / x.Quantidade) : disponibilidadeHibrida);

                            // Negative results are clamped to 0; a result of 0 keeps the hybrid
                            // item out of the category below.
                            disponibilidadeHibrida = Math.Max((int)Math.Truncate((decimal)disponibilidadeHibrida), 0);

                            var observacao = menuItem.PredefinicaoMenuRapido.Itens != null && menuItem.PredefinicaoMenuRapido.Itens.Any() ? this.Rl8L1l5XaI.ProdutoEmpresa.GerarObservacaoHibridaParaIfood(menuItem.PredefinicaoMenuRapido.Itens, menuItem.PredefinicaoMenuRapido.Descricao) : "";
                            // The predefinition is reloaded by Guid; PredefinicaoMenuRapidoGuid
                            // must be set whenever PredefinicaoMenuRapido is, or Value throws.
                            var predefinicaoMenuRapido = this.Rl8L1l5XaI.PredefinicaoMenusRapido.RetrouveEntityPorGuid(menuItem.PredefinicaoMenuRapidoGuid.Value);

                            Product produtoIfood = null;

                            if (predefinicaoMenuRapido.GuidIfood.HasValue)
                            {
                                try
                                {
                                    // Lookup failures are swallowed, leaving produtoIfood null and
                                    // taking the create-only path.
                                    var produtosIfood = await this.Rl8L1l5XaI.Products.Retrieve(predefinicaoMenuRapido.GuidIfood.Value.ToString());

                                    if (!produtosIfood.IsNullOrEmpty())
                                    {
                                        produtoIfood = produtosIfood.FirstOrDefault();
                                    }
                                }
                                catch { }
                            }

                            if (produtoIfood != null)
                                produtoIfood.name = await this.MontarNomeComObservacao(produtoIfood, new Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa { Nome = predefinicaoMenuRapido.Descricao, Observacao = observacao });

                            if (produtoIfood != null && !string.IsNullOrEmpty(observacao))
                                produtoIfood.description.details = $"{predefinicaoMenuRapido.Descricao} | {observacao}";

                            if (produtoIfood != null)
                            {
                                produtoIfood.tags = new TagProduct[] { };

                                // The retrieved product is replaced by the object
                                // CriarProdutoHibrido returns, so the name and description set
                                // just above do not carry over. Only the tags added next end up on
                                // the result.
                                produtoIfood = await this.CriarProdutoHibrido(observacao, predefinicaoMenuRapido);
                                produtoIfood.tags = produtoIfood.tags.Add(new TagProduct { key = "GUID_ORIGEM", value = $"{menuItem.PredefinicaoMenuRapidoGuid.GetValueOrDefault().ToString()}-*" });
                                // NaoIntegrar is sent as Combinacao in the TIPO tag; GUID_ORIGEM
                                // and GUID_PRODUTO_SERVICO_EMPRESA take the "-*" suffix that
                                // SincronizarItensCategoria matches on.
                                produtoIfood.tags = produtoIfood.tags.Add(new TagProduct { key = "TIPO", value = ((int)(menuItem.TipoDescricaoItemIfood == TipoDescricaoItens.NaoIntegrar ? TipoDescricaoItens.Combinacao : menuItem.TipoDescricaoItemIfood)).ToString() });
                                produtoIfood.tags = produtoIfood.tags.Add(new TagProduct { key = "GUID_PRODUTO_SERVICO_EMPRESA", value = $"{predefinicaoMenuRapido.Itens.Select(x => x.ProdutoServicoEmpresaGuid.ToString()).FirstOrDefault()}-*" });

                                if (!string.IsNullOrEmpty(observacao))
                                {
                                    produtoIfood.tags = produtoIfood.tags.Add(new TagProduct { key = "Observacao".ToUpper(), value = $"{observacao}" });
                                }
                            }
                            else
                                produtoIfood = await this.CriarProdutoHibrido(observacao, predefinicaoMenuRapido);

                            if (!disponibilidadeHibrida.Equals(Convert.ToInt32(decimal.Zero)))
                            {
                                //Disponibiliza produto com validade até o final do dia
                                produtoIfood = await this.Rl8L1l5XaI.Products.UpdateAvailabilityToday(produtoIfood);

                                // The hybrid item's image path uses the menu item Guid both as
                                // folder and as file name, and its price is fixed at 0.1.
                                var itemHibrido = (CreateItemApiItem)new CreateItemApiItem(produtoIfood, new CreateItemApiImage($"{Constants.BaseURLImagensZenrizo}/{menuItem.Guid}/{menuItem.Guid}.jpg")).WithPrice(new CreateItemApiPrices(0.1M));
                                itemHibrido.stock = new CreateItemApiStock
                                {
                                    quantity = disponibilidadeHibrida,
                                    promotionQuantity = null
                                };

                                category.items.Add(itemHibrido);
                            }
                        }

                        // Every payload collected for this menu is sent in one call, de-duplicated
                        // with the GPqpf2D2BHoPdgMiF82P comparer.
                        await this.Rl8L1l5XaI.Items.CreateItem(item2, category.items.Distinct(new GPqpf2D2BHoPdgMiF82P()));

                        this.Rl8L1l5XaI.ProdutoEmpresa.AtualizarOpcoesEGrupoPorMenuRapido(itensValidos);
                        // Local changes, including those from AtualizarOpcoesEGrupoPorMenuRapido,
                        // are committed in a new unit of work once per active menu.
                        this.Rl8L1l5XaI.ProdutosServicos.CommitChangesUsingNewUnitOfWork();
                    }
                }
            }

            foreach (var menu in menus)
            {
                // Runs after all menus are processed, so each menu's category is looked up by its
                // Guid and created if missing.
                await this.ObterCategoriaMenu(menu, catalog);
            }
        }

        /// <summary>
        /// Removes every child item from each catalog entry named exactly "Itens", one delete call
        /// per child id. A failed delete stops the loop.
        /// </summary>
        public async virtual Task ExcluirProdutosIfood()
        {
            await this.Rl8L1l5XaI.Merchants.CheckMerchant();

            var catalog = await this.Rl8L1l5XaI.Catalogs.BuscarCatalogoZenrizo();
            var todosItens = await this.Rl8L1l5XaI.Catalogs.RetrieveCatalogItemsAsync(catalog);

            // Products are loaded for an empty item list before any deletes begin.
            this.Rl8L1l5XaI.ProdutosServicos.CarregarProdutosItensMenuRapido(new List<Aggregates.CadastrosAgg.MenusRapido.ItemMenuRapido>());

            foreach (var item in todosItens.Where(x => x.name == "Itens"))
            {
                foreach (var itemId in item.items)
                {
                    await this.Rl8L1l5XaI.Items.Delete(item, itemId);
                }
            }
        }

        /// <summary>
        /// Exposes the same Rl8L1l5XaI instance this service uses, so callers share its state
        /// rather than getting a new client.
        /// </summary>
        public virtual MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.ApiIfood GetApi()
        {
            return this.Rl8L1l5XaI;
        }
    }
}
