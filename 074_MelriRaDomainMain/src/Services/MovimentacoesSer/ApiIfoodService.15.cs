/*
 * Builds product payloads for the iFood API and sends them through the shared clienteApiIfood,
 * tagging every payload with the merchant id from GetMerchantId. EditarProductIfood updates an
 * iFood product from a company product record. AdicionarItensIfood and EditarItensIfood create or
 * update an iFood product from a restaurant observation. Each method returns the Product that the
 * client call deserializes.
 */
using MelriRa.Application.Main.Dto.GrupoId.ProdutosComplementosDto.ProdutoServicoComplemento;
using MelriRa.Application.Main.Dto.ProdutoComplementoDto;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.IoC.Mediator;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Base;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Services;
using MongoDB.Driver.Linq;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        #region ApiIfood

        /// <summary>
        /// Updates an existing iFood product. The remote id comes from product.id, and the visible
        /// name comes from descricaoTela rather than from the local record.
        /// </summary>
        public async Task<Product> EditarProductIfood(Product product, string descricaoTela, ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            // The image is awaited from GetStringBase64 before the builder finishes, so the PUT
            // starts only after it resolves. The EAN is the Produto barcode when ProdutoServico
            // converts to Produto, and null otherwise.
            EditProduct productIfoodEdit = EditProduct.Criar()
                .ComMerchantId(this.GetMerchantId())
                .ComProductId(product.id)
                .ComName(descricaoTela)
                .ComDescription(produtoServicoEmpresa.ProdutoServico.Caracteristica)
                .ComExternalCode(produtoServicoEmpresa.Id.ToString())
                .ComImage(await this.GetStringBase64(product, produtoServicoEmpresa))
                .ComServing("NOT_APPLICABLE")
                .ComDietaryRestrictions(Enumerable.Empty<string>())
                .ComEan(produtoServicoEmpresa.ProdutoServico.To<Produto>()?.CodigoBarras);

            // Returns whatever PutAsync deserializes as Product; no result check is made here.
            var resultado = await this.clienteApiIfood.PutAsync<EditProduct, Product>(productIfoodEdit);

            return resultado;
        }

        #endregion ApiIfood

        #region ApiIfoodProdutoComplemento

        /// <summary>
        /// Creates a new iFood product whose name is the observation text.
        /// </summary>
        public async Task<Product> AdicionarItensIfood(Product produtoIfood, string observacao, ObservacaoRestaurante observacaoRestaurante)
        {
            // The external code is the observation's Id, which links the remote product back to
            // the local ObservacaoRestaurante.
            CreateProduct productIfoodEdit = CreateProduct.Criar()
                    .ComMerchantId(this.GetMerchantId())
                    .ComName(observacao)
                    .ComExternalCode(observacaoRestaurante.Id.ToString())
                    .ComServing("NOT_APPLICABLE")
                    .ComDietaryRestrictions(Enumerable.Empty<string>());

            var resultado = await this.clienteApiIfood.PostAsync<CreateProduct, Product>(productIfoodEdit);

            return resultado;
        }

        /// <summary>
        /// Same payload as the create path, but it targets produtoIfood.id, so that id must already
        /// exist remotely.
        /// </summary>
        public async Task<Product> EditarItensIfood(Product produtoIfood, string observacao, ObservacaoRestaurante observacaoRestaurante)
        {
            EditProduct productIfoodEdit = EditProduct.Criar()
                .ComMerchantId(this.GetMerchantId())
                .ComProductId(produtoIfood.id)
                .ComName(observacao)
                .ComExternalCode(observacaoRestaurante.Id.ToString())
                .ComServing("NOT_APPLICABLE")
                .ComDietaryRestrictions(Enumerable.Empty<string>());

            var resultado = await this.clienteApiIfood.PutAsync<EditProduct, Product>(productIfoodEdit);

            return resultado;
        }

        #endregion
    }
}
