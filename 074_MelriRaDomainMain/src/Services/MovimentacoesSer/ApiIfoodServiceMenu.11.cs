/*
 * Creates option groups and options on a remote menu API and links groups to products, each
 * request scoped by the merchant id from GetMerchantId. A group is created first, and its returned
 * object carries the id that the option and association calls need, so callers keep that result
 * and pass it with an existing Product before making the other two calls. Only group creation also
 * writes a local record, tying the remote group id to a company product reference.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Interface;
using System.Threading.Tasks;
using System;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu
    {
        public async Task<OptionGroup> ImportarGrupoOpcao(int ordem, string descricaoTela, ObjectId produtoServicoEmpresaReferencia, TipoGrupoMenu tipo)
        {
            // The group's id comes from the API response; ordem sets its position and
            // descricaoTela its display name.
            var optionGroup = await (ApiService
               .PostAsync<CreateOptionGroup, OptionGroup>(CreateOptionGroup.Criar()
               .ComMerchantId(GetMerchantId())
               .ComIndex(ordem)
               .ComName(descricaoTela)));

            // Runs only after the post returns, so the saved id is the one the API assigned; tipo
            // decides how the record is built.
            await ConfiguracaoIfoodDbSet.AddAsync(FluentFactory<IfoodOptionGroupMenuRapidoFactory>.Init()
                .SetarIdIfood(optionGroup.id).SetarProdutoEmpresaReferencia(produtoServicoEmpresaReferencia)
                .Criar(tipo));

            return optionGroup;
        }

        public async Task ImportarOpcao(OptionGroup optionGroup, Product product, decimal preco, string externalCode, int ordem)
        {

            // Original and current price are both set to preco, so no discount shows; the option
            // is sent as available and the response is discarded.
            await ApiService
                .PostAsync<CreateOption, Option>(CreateOption.Criar()
                    .ComMerchantId(GetMerchantId()) 
                    .ComOptionGroupId(optionGroup.id)
                    .ComProductId(product.id) 
                    .ComStatus("AVAILABLE")
                    .ComPrice(Price.Criar()
                        .ComOriginalValue(preco)
                        .ComValue(preco))
                    .ComExternalCode(externalCode) 
                    .ComIndex(ordem)
                    );
        }

        public async Task AssociarGrupoOpcaoItem(OptionGroup optionGroup, Product product, decimal preco, string externalCode, int ordem)
        {

            // Lets a customer pick from zero up to 10000 options from this group on the product,
            // placed at position ordem.
            await ApiService
                .PostAsync<CreateOrUpdateAssociationOptionGroup, OptionGroup>(CreateOrUpdateAssociationOptionGroup.Criar()
                    .ComMerchantId(GetMerchantId()) 
                    .ComOptionGroupId(optionGroup.id)
                    .ComProductId(product.id) 
                    .ComMin(0)
                    .ComMax(10000)
                    .ComIndex(ordem)
                    );
        }
    }
}
