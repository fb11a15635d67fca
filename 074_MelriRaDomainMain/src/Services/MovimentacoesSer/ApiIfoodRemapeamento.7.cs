/*
 * Rewrites an existing iFood product through a PUT so that it carries the given external code, and
 * fills gaps in the product's data with fallback values.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Enums.Pdv;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Data.Core.Repository;
using MelriRa.Infrastructure.DataContracts.Includes;
using MelriRa.Infrastructure.DataContracts.Includes.MovimentacoesInclude;
using MelriRa.Infrastructure.Filters.Main;
using MongoDB.Bson;
using MelriRa.Application.Main.Dto.MovimentacoesDto;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodRemapeamento
    {
        /// <summary>
        /// Sends the product back under this class's merchant id, keeping its id and name and
        /// setting the external code to codigo; the result of the PUT is discarded.
        /// </summary>
        private async Task AtualizarProduto(Product produto, string codigo)
        {
            var urlImagem = produto.image;
            // The image is fetched again from the product's current URL, and the fetched value is
            // sent in place of that URL.
            var imagem = await _clienteApiIfood.ObterImagemBase64(urlImagem);
            // A blank description falls back to the name, so "  " becomes the product name; an
            // empty serving becomes "NOT_APPLICABLE"; a null ean becomes an empty string.
            await _clienteApiIfood.PutAsync<EditProduct, Product>(EditProduct.Criar().ComMerchantId(_merchantId)
                .ComProductId(produto.id)
                .ComName(produto.name)
                .ComDescription(string.IsNullOrWhiteSpace(produto.description) ? produto.name : produto.description)
                .ComExternalCode(codigo)
                .ComImage(imagem)
                .ComServing(string.IsNullOrEmpty(produto.serving) ? "NOT_APPLICABLE" : produto.serving)
                .ComDietaryRestrictions(produto.dietaryRestrictions.ToListEmptyWhenNull())
                .ComEan(produto.ean ?? string.Empty));
        }
    }
}
