/*
 * Removes and creates menu entries in the iFood merchant catalog through _ApiIfood, keeping the
 * local menu records in step. Deleting an option group looks up the merchant's remote groups by
 * id, detaches each option, deletes the group, and then deletes the local record. Creating an item
 * posts a category and product link with a price and an ordering taken from the local product and
 * menu item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Contracts;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu : IDisposable
    {
        public async Task ExcluirOptionGroup(IfoodOptionGroupMenuRapido ifoodOptionGroup)
        {
            if (ifoodOptionGroup == null) return;
            var result = await _ApiIfood.GetAsync<ListOptionGroups, IEnumerable<OptionGroup>>(ListOptionGroups.Criar().ComMerchantId(GetMerchantId()));
            // The remote list is matched on IdIfood; when no remote group matches, nothing is
            // deleted, not even the local record.
            foreach (var ifoodOpt in result.Where(x => x.id.Equals(ifoodOptionGroup.IdIfood)))
            {
                // Every option association is removed before the group itself is deleted.
                foreach (var option in ifoodOpt.options)
                {
                    await _ApiIfood.Delete(DeleteAssociationOptionGroup.Criar().ComMerchantId(GetMerchantId()).ComOptionGroupId(ifoodOpt.id).ComOptionId(option.id));
                }
                await _ApiIfood.Delete(DeleteOptionGroup.Criar().ComMerchantId(GetMerchantId()).ComOptionGroupId(ifoodOpt.id));

                // The local record is deleted only after the remote deletes for that group have
                // been awaited.
                await _IfoodOptionGroupMenuRapidoRepository.DeleteAsync(ifoodOptionGroup);
            }
        }
        
        public async Task CriarItem(ProdutoServicoEmpresa produtoServicoEmpresa, Category category, Product product, ItemMenuRapido itemMenu)
        {
            decimal salePrice = produtoServicoEmpresa.Preco.PrecoVendaVigente;
            // When the price is promotional, originalValue is the table price and value is the
            // current sale price, so a table price of 20 and a current price of 15 give 20 and 15;
            // otherwise both are the current sale price.
            var result = await _ApiIfood.PostAsync<CreateItem, Item>(CreateItem.Criar()
                .ComMerchantId(GetMerchantId())
                .ComCategoryId(category.id)
                .ComProductId(product.id)
                .ComStatus("AVAILABLE")
                .ComPrice(Price.Criar().ComOriginalValue(produtoServicoEmpresa.Preco.IsPrecoVendaPromocional()
                            ? produtoServicoEmpresa.Preco.PrecoVendaTabelaPrecos : salePrice).ComValue(salePrice))
                .ComExternalCode(HelperObjectId.ToStringEmptyWhenDefault(itemMenu.Id))
                .ComIndex(itemMenu.Ordem));
        }
    }
}
