/*
 * Builds iFood catalog requests from local records and sends them through the shared
 * apiIfoodService, tagging each with the merchant id from GetMerchantId. Products are created with
 * a POST, while categories are updated with a PATCH against a category that already exists in a
 * catalog.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Application.Main.Dto;
using MelriRa.Infrastructure.Crosscutting.Common;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Entities;
using MongoDB.Bson;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu : IDisposable
    {
        /// <summary>
        /// Maps a company product to a CreateProduct request whose external code is the local Id,
        /// so the remote product can be matched back to this record; the displayed name comes from
        /// descricaoTela.
        /// </summary>
        private async Task<Product> CriarProduto(ProdutoServicoEmpresa produtoServicoEmpresa, string descricaoTela)
        {
            // Image and EAN are filled only when ProdutoServico converts to a Produto, otherwise
            // both stay null; the stored image is decompressed before being Base64-encoded.
            CreateProduct produto = CreateProduct.Criar()
                .ComMerchantId(GetMerchantId())
                .ComName(descricaoTela)
                .ComDescription(produtoServicoEmpresa.ProdutoServico.Caracteristica)
                .ComExternalCode(produtoServicoEmpresa.Id.ToString())
                .ComImage(HelperObject.To<Produto>(produtoServicoEmpresa.ProdutoServico) is Produto produtoImagem
                    ? HelperImage.ImageToBase64(HelperImage.Decompress(produtoImagem.Imagem))
                    : null)
                .ComServing("NOT_APPLICABLE")
                .ComDietaryRestrictions(Enumerable.Empty<string>())
                .ComEan(HelperObject.To<Produto>(produtoServicoEmpresa.ProdutoServico)?.CodigoBarras);

            return await apiIfoodService.PostAsync(produto);
        }

        /// <summary>
        /// Edits rather than creates: category id and external code are kept from the given
        /// category, while name, index from the menu's order and availability from Ativo come from
        /// local data.
        /// </summary>
        private async Task<Category> CriarCategoria(MenuRapido menu, string nome, Catalog catalog, Category category)
        {
            EditCategory categoria = EditCategory.Criar()
                .ComMerchantId(GetMerchantId())
                .ComName(nome)
                .ComCatalogId(catalog.catalogId)
                .ComCategoryId(category.id)
                .ComExternalCode(category.externalCode)
                .ComIndex(menu.ObterOrdem())
                .ComStatus(menu.Ativo ? "AVAILABLE" : "UNAVAILABLE");

            return await apiIfoodService.PatchAsync(categoria);
        }
    }
}
