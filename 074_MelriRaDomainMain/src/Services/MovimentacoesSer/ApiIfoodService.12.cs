/*
 * Builds iFood API requests from menu and product data and sends them through the shared iFood
 * client, returning the deserialized response. One method patches an existing category; the other
 * posts a new product. Both stamp each request with the current merchant id.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        public async Task<Category> AtualizarCategoriaNoIfood(Cardapio cardapio, string nome, Catalog catalog, Category category)
        {
            // An active menu maps to "AVAILABLE"; an inactive one maps to "UNAVAILABLE".
            var status = cardapio.Ativo ? "AVAILABLE" : "UNAVAILABLE";

            // The ids and external code come from the existing iFood catalog and category, so the
            // patch edits that category rather than creating one. The name comes from the nome
            // argument, not from the menu.
            var editCategory = EditCategory.Criar()
                .ComMerchantId(GetMerchantId())
                .ComName(nome)
                .ComCatalogId(catalog.catalogId)
                .ComCategoryId(category.id)
                .ComExternalCode(category.externalCode)
                .ComIndex(cardapio.ObterOrdem())
                .ComStatus(status);

            return await _clienteApiIfood.PatchAsync<EditCategory, Category>(editCategory);
        }

        public async Task<Product> AdicionarProdutoNoIfood(ProdutoServicoEmpresa produtoServicoEmpresa, string descricaoTela)
        {
            // The external code is the company product's id as text. The image is sent only when
            // ProdutoServico converts to Produto, and the stored image is decompressed before
            // Base64 encoding.
            var createProduct = CreateProduct.Criar()
                .ComMerchantId(GetMerchantId())
                .ComName(descricaoTela)
                .ComDescription(produtoServicoEmpresa.ProdutoServico.Caracteristica)
                .ComExternalCode(produtoServicoEmpresa.Id.ToString())
                .ComImage(HelperObject.To<Produto>(produtoServicoEmpresa.ProdutoServico) == null ? null :
                          HelperImage.ImageToBase64(HelperImage.Decompress(HelperObject.To<Produto>(produtoServicoEmpresa.ProdutoServico).Imagem)))
                .ComServing("NOT_APPLICABLE")
                .ComDietaryRestrictions(Enumerable.Empty<string>())
                .ComEan(HelperObject.To<Produto>(produtoServicoEmpresa.ProdutoServico)?.CodigoBarras);

            // Returns the product iFood creates from this payload.
            return await _clienteApiIfood.PostAsync<CreateProduct, Product>(createProduct);
        }
    }
}
