/*
 * Synchronizes a menu item's observations with iFood. Each observation becomes an iFood product,
 * found by external code and then created or updated, and is linked at no price to the item's
 * observation option group. The group's selection limits are then set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using IfoodOptionGroup = MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups.OptionGroup;
using IfoodProduct = MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products.Product;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        private async Task IntegrarObservacoes(ItemCardapio itemCardapio, IEnumerable<ObservacaoRestaurante> observacoes, Page<IfoodProduct> produtosIfood, IfoodProduct productRetornado)
        {
            // Items with no observations skip everything, including the group lookup and the limit
            // update.
            if (itemCardapio.Observacoes.Any())
            {
                IfoodOptionGroup observacaoIfood = await ObterOptionGroup("Observações", itemCardapio.ProdutoEmpresaReferencia);
                foreach (var itemCardapioObservacao in itemCardapio.Observacoes)
                {
                    // Matches by the string form of each restaurant observation's Id.
                    var observacaoBase = observacoes.FirstOrDefault(x => x.Id.ToString().Equals(itemCardapioObservacao));
                    // The existing iFood product is the one whose externalCode equals the
                    // observation's Id text; products without an externalCode never match.
                    var produtoObservacao = produtosIfood.elements.FirstOrDefault(x => x.externalCode != null && x.externalCode.Equals(observacaoBase.Id.ToStringEmptyWhenDefault()));
                    if (produtoObservacao is null)
                        produtoObservacao = await CriarProdutoObservacao(itemCardapioObservacao, observacaoBase);
                    else
                        await AtualizarProdutoObservacao(produtoObservacao, itemCardapioObservacao, observacaoBase);

                    // Linking happens only when the option group was obtained, passing index 0 and
                    // a zero price for every observation.
                    if (observacaoIfood != null)
                        await VincularProdutoAoGrupo(observacaoIfood, produtoObservacao, 0, observacaoBase.Id.ToStringEmptyWhenDefault(), decimal.Zero);
                }

                // A maximum of 0 is sent as 1000, so MinimoObservacao 1 with MaximoObservacao 0
                // sets limits of 1 to 1000.
                await AtualizarLimitesGrupo(observacaoIfood, productRetornado, itemCardapio.MinimoObservacao, (itemCardapio.MaximoObservacao.Equals(0) ? 1000 : itemCardapio.MaximoObservacao));
            }
        }
    }
}
