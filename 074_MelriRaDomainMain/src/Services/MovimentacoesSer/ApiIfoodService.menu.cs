/*
 * Builds catalog requests that create or edit products through the shared apiClient for the
 * merchant returned by GetMerchantId. There are two sources: a company product
 * (ProdutoServicoEmpresa) or a quick-menu preset (PredefinicaoMenuRapido). Edits send a PUT
 * carrying the existing product's id, and creations send a POST without one. The external code is
 * the source record's Id, which links the remote product to the local record. Every request has
 * serving fixed to "NOT_APPLICABLE" and an empty dietary-restrictions list.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    /// <summary>
    /// Classe para abrigar integração com o menu
    /// </summary>
    public partial class ApiIfoodServiceMenu
    {
        #region Produtos
        /// <summary>
        /// Editar o produto
        /// </summary>
        public async Task<Product> EditProductAsync(ProdutoServicoEmpresa produtoServicoEmpresa, string descricaoTela, Product product)
        {
            // The image URL is resolved before the request is built, using both the existing
            // remote product and the company product.
            string image = await ConstruirUrlImagem(product, produtoServicoEmpresa);

            // ComProductId(product.id) points the PUT at the existing item. The EAN comes from
            // CodigoBarras only when To<Produto>() returns an object; otherwise the
            // null-conditional passes null.
            var editProduct = EditProduct.Criar()
                                         .ComMerchantId(GetMerchantId()).ComProductId(product.id)
                                         .ComName(descricaoTela)
                                         .ComDescription(produtoServicoEmpresa.ProdutoServico.Caracteristica)
                                         .ComExternalCode(produtoServicoEmpresa.Id.ToString())
                                         .ComImage(image).ComServing("NOT_APPLICABLE")
                                         .ComEan(produtoServicoEmpresa.ProdutoServico.To<Produto>()?.CodigoBarras)
                                         .ComDietaryRestrictions(Enumerable.Empty<string>());
            // Whatever apiClient deserializes into a Product is returned without further checks.
            var result = await apiClient.PutAsync<EditProduct, Product>(editProduct);
            return result;
        }

        /// <summary>
        /// Método para editar um produto
        /// </summary>
        public async Task<Product> EditProductAsync(Product produtoIfood, string observacao, PredefinicaoMenuRapido predefinicaoMenu)
        {
            // The quick-menu variant takes its name from observacao and sets no description, image
            // or EAN. Its external code is the preset's Id rather than a company product Id.
            var editProduct = EditProduct.Criar()
                                         .ComMerchantId(GetMerchantId()).ComProductId(produtoIfood.id)
                                         .ComName(observacao)
                                         .ComExternalCode(predefinicaoMenu.Id.ToString())
                                         .ComServing("NOT_APPLICABLE")
                                         .ComDietaryRestrictions(Enumerable.Empty<string>());
            // This is the same PUT call as the other edit overload, differing only in the payload.
            var result = await apiClient.PutAsync<EditProduct, Product>(editProduct);
            return result;
        }

        /// <summary>
        /// Método para cadastrar um produto
        /// </summary>
        public async Task<Product> CreateProductAsync(string observacao, PredefinicaoMenuRapido predefinicaoMenu)
        {
            // No product id is set because nothing exists remotely yet. The external code is the
            // preset's Id, so a later EditProductAsync for the same preset sends the same value.
            var createProduct = CreateProduct.Criar()
                                                     .ComMerchantId(GetMerchantId())
                                                     .ComName(observacao)
                                                     .ComExternalCode(predefinicaoMenu.Id.ToString())
                                                     .ComServing("NOT_APPLICABLE")
                                                     .ComDietaryRestrictions(Enumerable.Empty<string>());
            
            // Creation uses POST, whereas editing uses PUT.
            var result = await apiClient.PostAsync<CreateProduct, Product>(createProduct);
            return result;
        }

        /// <summary>
        /// Cadastrar o produto
        /// </summary>
        public async Task<Product> CreateProductAsync(ProdutoServicoEmpresa produtoServicoEmpresa, string descricaoTela)
        {
            // Only ProdutoServico is passed for the image because there is no remote Product yet,
            // unlike the edit overload.
            string image = await ConstruirUrlImagem(produtoServicoEmpresa.ProdutoServico);

            // The fields match the company-product edit overload except for the missing product
            // id.
            var editProduct = CreateProduct.Criar()
                                           .ComMerchantId(GetMerchantId())
                                           .ComName(descricaoTela)
                                           .ComDescription(produtoServicoEmpresa.ProdutoServico.Caracteristica)
                                           .ComExternalCode(produtoServicoEmpresa.Id.ToString())
                                           .ComImage(image).ComServing("NOT_APPLICABLE")
                                           .ComEan(produtoServicoEmpresa.ProdutoServico.To<Produto>()?.CodigoBarras)
                                           .ComDietaryRestrictions(Enumerable.Empty<string>());
            // The created Product is returned as deserialized; callers need its id for later
            // edits.
            var result = await apiClient.PostAsync<CreateProduct, Product>(editProduct);
            return result;
        }
        #endregion
    }
}
