/*
 * Syncs a menu item's add-ons to iFood as options in a "Complementos" option group and binds that
 * group to the item's iFood product. Each add-on's product is first matched against the iFood
 * product page and then updated or created. After that it is added to the group with its order, id
 * and current sale price.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        private async Task GerarPayloadOptionGroups(Product productRetornado, ItemCardapio itemCardapio, IEnumerable<ProdutoServicoEmpresa> produtos, Page<Product> produtosIfood)
        {
            if(itemCardapio.Adicionais.Any())
            {
                // The group is looked up or created by name together with the item's
                // ProdutoEmpresaReferencia.
                var optionGroup = await ObterOuCriarOptionGroupAsync("Complementos", itemCardapio.ProdutoEmpresaReferencia);
                
                foreach (var itemCardapioAdicional in itemCardapio.Adicionais)
                {
                    // An iFood product matches when its externalCode equals the add-on's product
                    // reference rendered as a string.
                    var produtoIfoodSelecionado = produtosIfood.elements.FirstOrDefault(p => p.externalCode.Equals(itemCardapioAdicional.ProdutoReferencia.ToStringEmptyWhenDefault()));

                    var produtoSelecionado = produtos.FirstOrDefault(p => p.Id == itemCardapioAdicional.ProdutoReferencia);

                    if (!HelperObject.IsNull(produtoIfoodSelecionado))
                    {
                        await AtualizarProdutoIfoodAsync(produtoIfoodSelecionado, produtoSelecionado, (string)itemCardapioAdicional.DescricaoTela);
                    }
                    else
                    {
                        // The newly created product replaces the null match, so the option below
                        // points at it.
                        produtoIfoodSelecionado = await CriarProdutoIfoodAsync(produtoSelecionado, (string)itemCardapioAdicional.DescricaoTela);
                    }

                    // Without a group, the add-on products are still synced but no option is
                    // linked to them.
                    if (optionGroup == null)
                        continue;

                    await CriarOuAtualizarOptionAsync(optionGroup, produtoIfoodSelecionado,
                        itemCardapioAdicional.Ordem, produtoSelecionado.Id.ToStringEmptyWhenDefault(),
                        produtoSelecionado.Preco.PrecoVendaVigente);
                }

                // A MaximoAdicional of 0 is sent as 1000. For example, minimum 2 and maximum 0
                // bind the group with min 2 and max 1000.
                await AssociarOptionGroupAoProdutoAsync(optionGroup, productRetornado, itemCardapio.MinimoAdicional,
                    itemCardapio.MaximoAdicional.Equals(0) ? Convert.ToInt32(1000) : itemCardapio.MaximoAdicional);
            }
        }

        private async Task AssociarOptionGroupAoProdutoAsync(OptionGroup optionGroup, Product product, int minimo, int maximo)
        {
            // Index is fixed at 0, so the group's position is always 0 for this product.
            var optionGroupBind = CreateOrUpdateAssociationOptionGroup.Criar()
                .ComMerchantId(GetMerchantId())
                .ComOptionGroupId(optionGroup.id)
                .ComProductId(product.id)
                .ComMin(minimo)
                .ComMax(maximo)
                .ComIndex(0);

            await ClienteApiIfood.PostAsync<CreateOrUpdateAssociationOptionGroup, OptionGroup>(optionGroupBind);
        }
    }
}
