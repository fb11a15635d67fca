using Contracts.Services.MovimentacoesCon;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Catalogs;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Images;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.OptionGroups;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu : IDisposable
    {
        /// <summary>
        /// Creates the product on the platform when no existing product is passed in, and otherwise
        /// updates it in place. The screen description of the menu item goes along with the product
        /// data in both cases.
        /// </summary>
        public async Task<Product> SincronizarProdutoIfood(Product produtoIfood, ProdutoServicoEmpresa produto, ItemMenuRapido itemMenuRapido)
        {
            // A null product means the platform has no match yet. Only then is the returned
            // reference replaced by the newly created product.
            if (HelperObject.IsNull(produtoIfood))
                produtoIfood = await CreateProduct(produto, itemMenuRapido.DescricaoTela);
            else
                await UpdateProduct(produtoIfood, produto, itemMenuRapido.DescricaoTela);

            // On update this is the same instance the caller passed in, not a freshly fetched
            // copy.
            return produtoIfood;
        }

        /// <summary>
        /// Each complement group is found or created on the platform, then linked to its product.
        /// Groups are handled one after another, so each product update finishes before the next
        /// group starts. The sequence is enumerated twice, once by Any and once by foreach, so a
        /// lazy source is evaluated twice.
        /// </summary>
        public async Task SincronizarGruposComplementosIfood(IEnumerable<GrupoComplementoMenuRapido> gruposComplementos, ItemMenuRapido itemMenu, Product productRetornado)
        {
            // validar se é uma lista de complementos válida
            if (gruposComplementos.Any())
            {
                //itera cada grupo de complemento do item
                foreach (var gmr in gruposComplementos)
                {
                    // recuperar grupo de complementos do Ifood
                    var gruposComplementoRetornado = await GetOptionGroup(gmr);

                    // verificar grupo de complementos do iFood
                    if (HelperObject.IsNull(gruposComplementoRetornado))
                        // não encontrou grupo de complementos, criar
                        gruposComplementoRetornado = await CreateOptionGroup(gmr);
                    else
                        // encontrou grupo de complementos, atualizar
                        await UpdateOptionGroup(gmr);

                    // recuperar produto do Ifoo, para adicionar o grupo de complemento nele
                    var product = await GetProduct(gmr.ProdutoServicoEmpresa, itemMenu.DescricaoTela);

                    // atualizar produto ifood para vincular o grupo de complementos no produto
                    var taskProduto = UpdateProductWithOption(product, gmr.ProdutoServicoEmpresa, itemMenu.DescricaoTela);

                    // aguardar a atualização do produto
                    await Task.WhenAll(taskProduto);
                }
            }
        }

        /// <summary>
        /// Does nothing unless the menu item requires a preset. The platform products page is read
        /// only as a snapshot to choose between create and update. It is never refreshed here, so
        /// products created during this call are not seen as existing by later lookups.
        /// </summary>
        public async Task SincronizarPredefinicoesIfood(IEnumerable<PredefinicaoMenuRapido> predefinicoes, ItemMenuRapido itemMenu, Page<Product> produtosIfood)
        {
            // sincronizar grupos de predefinições (observação do PDV é um step predefinido)
            if (itemMenu.RequerPredefinido)
            {
                // 1. sincronizar grupos de predefinições
                var grupoPredefinicoes = predefinicoes.Select(x => x.ProdutoServicoEmpresa.Produto.GpCdGrupoPredefinicao.ToString()).Distinct();

                // iterar grupos de predefinição
                foreach (var grupoPredefinicao in grupoPredefinicoes)
                {
                    // buscar grupo ifood correspondente ao grupo do pdv
                    var group = await GetCategoryItem(grupoPredefinicao);

                    // se o grupo não existe, cria
                    if (HelperObject.IsNull(group))
                        await CreateCategoryItems(predefinicoes.FirstOrDefault(x => x.ProdutoServicoEmpresa.Produto.GpCdGrupoPredefinicao.Equals(grupoPredefinicao)));
                    else
                        // caso contrário, atualiza
                        await UpdateCategoryItems(predefinicoes.FirstOrDefault(x => x.ProdutoServicoEmpresa.Produto.GpCdGrupoPredefinicao.Equals(grupoPredefinicao)));
                }

                // 2. sincronizar observações (produtos dos grupos do ifood)

                // em loop, sincronizar a base (loja virtual pode ter divergência no nome da observação)
                string itemPredefinicaoSelecionada = string.Empty;
                // Each pass picks a base note by the text the previous create or update returned.
                // When no remaining note has that text, the first remaining note is used instead;
                // on the first pass the text is empty, so this fallback applies. Every note
                // sharing the returned text is then synced to all stores with that same text. The
                // loop leaves only through the break, which is reached once a create or update
                // returns empty text. At that point all remaining notes are synced as they are.
                while (true)
                {
                    // recuperar o item predefinição selecionado
                    var observacaoBase = predefinicoes.FirstOrDefault(x => x.Descricao.Equals(itemPredefinicaoSelecionada));

                    // caso não encontre na base, usar o primeiro
                    if (HelperObject.IsNull(observacaoBase))
                        observacaoBase = predefinicoes.FirstOrDefault();

                    // obter do ifood o produto relativo a observação
                    var observacaoIfood = produtosIfood.Content.FirstOrDefault(x => HelperObject.IsNotNull(x.externalCode) && x.externalCode.Equals(observacaoBase.Id.ToString()));

                    // se não encontrou produto, incluir
                    if (HelperObject.IsNull(observacaoIfood))
                    {
                        // criar produto e sincronizar no ifood
                        itemPredefinicaoSelecionada = await CreateProduct(observacaoBase.ProdutoServicoEmpresa, itemMenu.DescricaoTela, true);
                    }
                    else
                    {
                        // atualizar informações da observação
                        itemPredefinicaoSelecionada = await UpdateProduct(observacaoBase.ProdutoServicoEmpresa, itemMenu.DescricaoTela, true);
                    }


                    // se o texto da predefinição for vazio, não prosegue (sincronizar a base)
                    if (!string.IsNullOrEmpty(itemPredefinicaoSelecionada))
                    {
                        // sincronizar todas as outras lojas
                        var tasksWithPredefinicaoObservavaoItem = predefinicoes.Where(x => x.Descricao.Equals(itemPredefinicaoSelecionada)).Select(async x =>
                        {
                            // obter do ifood o produto relativo a observação
                            var observacaoIfood = produtosIfood.Content.FirstOrDefault(a => HelperObject.IsNotNull(a.externalCode) && a.externalCode.Equals(x.Id.ToString()));

                            // se não encontrou produto, incluir
                            if (HelperObject.IsNull(observacaoIfood))
                            {
                                // criar produto e sincronizar no ifood
                                await CreateProduct(x.ProdutoServicoEmpresa, itemMenu.DescricaoTela, true);
                            }
                            else
                            {
                                // atualizar informações da observação
                                await UpdateProduct(x.ProdutoServicoEmpresa, itemMenu.DescricaoTela, true);
                            }
                        });

                        // aguardar execução das threads
                        await Task.WhenAll(tasksWithPredefinicaoObservavaoItem);

                        // Removes every note already synced under this text, so the next pass only
                        // sees the ones left. Because Where is deferred, the filters build up and
                        // are evaluated again on each later enumeration. For example, with notes
                        // "A", "A" and "B", after "A" is synced only "B" remains for the next
                        // pass.
                        predefinicoes = predefinicoes.Where(x => !x.Descricao.Equals(itemPredefinicaoSelecionada));
                    }
                    else
                    {
                        // caso contrário, sincronizar as observações (atual) na base
                        var tasksWithPredefinicaoObservava = predefinicoes.Select(async x =>
                        {
                            // obter do ifood o produto relativo a observação
                            var observacaoIfood = produtosIfood.Content.FirstOrDefault(a => HelperObject.IsNotNull(a.externalCode) && a.externalCode.Equals(x.Id.ToString()));

                            // se não encontrou produto, incluir
                            if (HelperObject.IsNull(observacaoIfood))
                            {
                                // criar produto e sincronizar no ifood
                                await CreateProduct(x.ProdutoServicoEmpresa, itemMenu.DescricaoTela, true);
                            }
                            else
                            {
                                // atualizar informações da observação
                                await UpdateProduct(x.ProdutoServicoEmpresa, itemMenu.DescricaoTela, true);
                            }
                        });

                        // aguardar execução das threads
                        await Task.WhenAll(tasksWithPredefinicaoObservava);

                        // é o último produto processado, não tem mais itens
                        break;
                    }
                }
            }
        }
    }
}
