/*
 * Creates option groups and priced options on the iFood API for the current merchant.
 * AdicionarOptionGroup posts a group, stores a local record tying its iFood id to a product
 * reference, and returns the API's group. AdicionarOption needs that group's id, so the group must
 * be created first.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        /// <summary>
        /// The returned Option is discarded; callers only wait for the post to finish.
        /// </summary>
        async Task AdicionarOption(OptionGroup optionGroup, Product product,
            decimal preco,
            string externalCode, int ordem)
        {
            await _client.PostAsync<CreateOption, Option>(CreateOption.Criar()
                .ComMerchantId(GetMerchantId())
                .ComOptionGroupId(optionGroup.id)
                .ComProductId(product.id)
                .ComStatus("AVAILABLE")
                .ComPrice(Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories.Price.Criar()
                    .ComOriginalValue(preco)
                    .ComValue(preco))
                .ComExternalCode(externalCode)
                .ComIndex(ordem));
        }

        async Task<OptionGroup> AdicionarOptionGroup(string descricaoTela, ObjectId produtoServicoEmpresaReferencia)
        {
            var optionGroup = await _client.PostAsync<CreateOptionGroup, OptionGroup>(CreateOptionGroup.Criar()
                .ComMerchantId(GetMerchantId())
                .ComName(descricaoTela));

            // The Criar flag is true only for the exact, case-sensitive name "Complementos";
            // "complementos" gives false.
            var novaOptionGroup = IfoodOptionGroupFactory.Init().SetarIdIfood(optionGroup.id)
                .SetarProdutoEmpresaReferencia(produtoServicoEmpresaReferencia)
                .Criar(descricaoTela.Equals("Complementos"));

            // Runs after the remote post, so a failed post saves nothing, while a failed save
            // leaves the iFood group in place.
            await _ifoodOptionGroupPersistencia.AddAsync(novaOptionGroup);

            // Returns the API's group rather than the local record, so its id can be passed on to
            // AdicionarOption.
            return optionGroup;
        }
    }
}
