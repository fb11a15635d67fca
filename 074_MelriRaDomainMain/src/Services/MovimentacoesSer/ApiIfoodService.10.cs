/*
 * Publishes menu data to the iFood API for the current merchant. CreateajaxItem turns a company
 * product's price and a menu item into a create-item request that links an existing remote
 * category and product. CreateajaxOptionGroup looks up a remote option group by its stored iFood
 * id and tears it down: first each option link, then the group, then the local record.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Infrastructure.Crosscutting.Core.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Core.Extensions;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        public async Task CreateajaxItem(MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa produtoServicoEmpresa, ItemCardapio itemCardapio, Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories.Category category, Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products.Product product)
        {
            // The current sale price is the value the item is sold at; it may be promotional.
            var price = ((Preco)produtoServicoEmpresa.Preco).PrecoVendaVigente;

            var createItem = Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items.CreateItem.Criar()
                .ComMerchantId(GetMerchantId())
                .ComCategoryId(category.id)
                .ComProductId(product.id)
                .ComStatus("AVAILABLE")
                .ComPrice(
                    Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories.Price.Criar()
                        .ComOriginalValue(((Preco)produtoServicoEmpresa.Preco).IsPrecoVendaPromocional() 
                            ? ((Preco)produtoServicoEmpresa.Preco).PrecoVendaTabelaPrecos : price)
                        .ComValue(price))
                .ComExternalCode(itemCardapio.Id.ToStringEmptyWhenDefault())
                .ComIndex(itemCardapio.Ordem);

            await apiIfoodClient.PostAsync<Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items.CreateItem, Item>(createItem);
        }
        public async Task CreateajaxOptionGroup(IfoodOptionGroup ifoodOptionGroup)
        {
            // A null group ends the call without any API request.
            if (ifoodOptionGroup == null)
                return;

            var listOptionGroups = Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups.ListOptionGroups.Criar().ComMerchantId(GetMerchantId());
            // Every option group of the merchant is fetched, then filtered here by the stored
            // iFood id.
            var optionGroups = await apiIfoodClient.GetAsync<Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups.ListOptionGroups, IEnumerable<OptionGroup>>(listOptionGroups);

            var optionGroup = optionGroups.Where(x => x.id.Equals(ifoodOptionGroup.IdIfood));

            foreach (var item in optionGroup)
            {
                foreach (var option in item.options)
                {
                    // Each option is detached from the group before the group itself is deleted.
                    await apiIfoodClient.Delete(DeleteAssociationOptionGroup.Criar().ComMerchantId(GetMerchantId()).ComOptionGroupId(item.id).ComOptionId(option.id));
                }

                await apiIfoodClient.Delete(DeleteOptionGroup.Criar().ComMerchantId(GetMerchantId()).ComOptionGroupId(item.id));

                // The local record is removed only inside the loop, so only when a matching remote
                // group was found.
                await ifoodOptionGroupRepository.DeleteAsync(ifoodOptionGroup);
            }
        }
    }
}
