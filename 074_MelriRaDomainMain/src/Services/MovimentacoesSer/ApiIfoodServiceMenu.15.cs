/*
 * Synchronises quick-menu items with iFood. It reads the Item integration session and the store's
 * price settings to build one EditItemApi, then gathers items to send either from the barcode
 * endpoint or from the stored enabled items. Entries that share a ProductMasterCode are merged
 * into a single ItemApi by ObterItemCompleto. The merged list goes to EditarItem in two calls, the
 * first ten items and then the rest, and then to one AdicionarBatelada call. Edit errors are
 * attached to their items before the whole list is saved through the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Configuration;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Enums;
using MoreLinq;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodServiceMenu : IDisposable
    {

        /// <summary>
        /// When no Item integration session is found, itensnew stays empty and only the log entries
        /// are written. criarNovos only sets atualizarDisponibilidade.
        /// </summary>
        public async Task SincronizarMenuRapidoIfood(IEnumerable<ItemMenuRapido> itens, bool criarNovos)
        {
            var countLogId = LogDebugging(EnumModuleName.Menu, "Verificação Itens Novos");

            var itensnew = new List<IfoodItemEnviado>();

            var countLogIdd = LogDebugging(EnumModuleName.Menu, "Start Nova Versao");

            #region Configurações de integração

            var editItemApi = new EditItemApi();
                var integracaoItem =
                    RepositoryServices.IFoodIntegrationSession.ObterParaIntegracaoMenuItem(EnumTipoIntegracao.Item);
                if (integracaoItem != null)
                {
                    var ifoodValores =
                        RepositoryServices.IFoodIntegrationValor.ObterConfigItensAtividadesPreco().FirstOrDefault(
                            _ => _.SistemaGpaId == integracaoItem.SistemaLojaId);


                    // With a store configuration, the activation flag and price add-on come from
                    // that configuration, and the tags are looked up through its own repository by
                    // SistemaLojaGpaId.
                    if (ifoodValores != null)
                    {
                        editItemApi = new EditItemApi()
                        {
                            ativarItencsNovos = ifoodValores.AtivarItensNovos,
                            valorAdicionar = ifoodValores.ValorAdicionar,
                            atualizarDisponibilidade = criarNovos // Se é a primeira sincronização dos itens, então precisa atualizar disponibilidade
                        };

                        // Mapear as categorias adicionais
                        var categoriaAdicionalIfood = ifoodValores.RepositoryService;
                        var contatoAtividadeIfood = categoriaAdicionalIfood.IfoodIntegrationAtividadesRepository.FindByID(integracaoItem.SistemaLojaGpaId);

                        if (contatoAtividadeIfood != null)
                        {

                            var indexValues = "";

                            indexValues = "0";

                            // TagsMenuRapido is split on commas with no trimming, so "12,34" gives
                            // tagIds ["12","34"] and "12, 34" gives ["12"," 34"].
                            editItemApi.categoriaEdicao = new CategoriaAdicionalEditarApi
                            {
                                // Campo obrigatório
                                // Vamos adicionar o index 0 do único horário para impedir que os itens da alteração sejam zerados
                                index = indexValues,
                                // Campo obrigatório
                                tagIds = contatoAtividadeIfood.TagsMenuRapido.Split(',').ToList()
                            };



                        }
                    }
                    else
                    {
                        // Without a store configuration, new items are activated and nothing is
                        // added to prices. The tags come from the global quick-menu activity
                        // settings.
                        editItemApi = new EditItemApi()
                        {
                            ativarItencsNovos = true,
                            valorAdicionar = 0M,
                            atualizarDisponibilidade = criarNovos // Se é a primeira sincronização dos itens, então precisa atualizar disponibilidade
                        };

                        var contatoAtividadeIfood = RepositoryServices.ContatosAtividadesIfood.ObterConfigAtividadeMenuRapido();

                        if (contatoAtividadeIfood != null)
                        {

                            var indexValues = "";

                            indexValues = "0";


                            editItemApi.categoriaEdicao = new CategoriaAdicionalEditarApi
                            {
                                // Campo obrigatório
                                // Vamos adicionar o index 0 do único horário para impedir que os itens da alteração sejam zerados
                                index = indexValues,
                                // Campo obrigatório
                                tagIds = contatoAtividadeIfood.TagsMenuRapido.Split(',').ToList()
                            };



                        }
                    }



                    // The barcode path runs only when the store configuration exists and enables
                    // CodigoBarraUsaEditarItem. Otherwise the items come from this integration's
                    // stored enabled records.
                    if (ifoodValores != null && ifoodValores.CodigoBarraUsaEditarItem)
                    {
                        var itensCodigoBarras = await ApiIfoodService.GetCodigoBarraEditarItem();
                        foreach (var itemCB in itensCodigoBarras)
                        {
                            // The key joins code and name with "vv", so code 100 and name Cola
                            // give "100vvCola". valuex counts the entries that share that exact
                            // pair.
                            var key = $"{itemCB.ProductMasterCode}vv{itemCB.Name}";
                            var valuex = itensCodigoBarras.Count(_ => $"{_.ProductMasterCode}vv{_.Name}" == key);

                            // Only the first entry seen for a ProductMasterCode creates an item.
                            // If its code-and-name pair occurs more than once, every entry with
                            // that pair is merged, and later entries with the same code are
                            // skipped.
                            if (!itensnew.Any(_ => _.ProductMasterCode == itemCB.ProductMasterCode) && valuex > 1)
                            {

                                // IntegrationUuid is stored from the barcode entry's Id, while the
                                // merge source is chosen by that entry's own IntegrationUuid.
                                itensnew.Add(new IfoodItemEnviado()
                                {
                                    ProductMasterCode = itemCB.ProductMasterCode,
                                    Id = itemCB.Id,
                                    Item = ObterItemCompleto(itensCodigoBarras.Where(_ => _.ProductMasterCode == itemCB.ProductMasterCode && $"{_.ProductMasterCode}vv{_.Name}" == key).ToList(), ionIntegracaoId: itemCB.IntegrationUuid),
                                    IntegrationUuid = itemCB.Id
                                });
                            }
                            else if (!itensnew.Any(_ => _.ProductMasterCode == itemCB.ProductMasterCode))
                            {
                                // For a unique pair, the merge list takes the entries with the
                                // same code but a different name, which leaves itemCB itself out.
                                itensnew.Add(new IfoodItemEnviado()
                                {
                                    ProductMasterCode = itemCB.ProductMasterCode,
                                    Id = itemCB.Id,
                                    Item = ObterItemCompleto(itensCodigoBarras.Where(_ => _.ProductMasterCode == itemCB.ProductMasterCode && $"{_.ProductMasterCode}vv{_.Name}" != key).ToList(), ionIntegracaoId: itemCB.IntegrationUuid),
                                    IntegrationUuid = itemCB.Id
                                });
                            }


                        }
                    }
                    else
                    {
                        var iFoodItemEnviados =
                            RepositoryServices.IFoodIntegrationItensEnviados.GetItensHabilitado(integracaoItem.Id);


                        // Grouping by ProductMasterCode and taking the first entry of each group
                        // visits each code once.
                        foreach (var itemId in iFoodItemEnviados.GroupBy(_ => _.ProductMasterCode).Select(_ => _.First())
                        )
                        {
                            var key = itemId.ProductMasterCode;
                            if (!itensnew.Any(_ => _.ProductMasterCode == itemId.ProductMasterCode))
                            {
                                // The merge list holds the other entries with the same code
                                // followed by itemId. For a group [A, B, C] with itemId A it is
                                // [B, C, A]. ObterItemCompleto then takes ProductMasterCode and Id
                                // from B, and the merged properties from the first entry whose
                                // IntegrationUuid equals A's.
                                var ittensas = iFoodItemEnviados.Where(_ => _.ProductMasterCode == itemId.ProductMasterCode && _.Id != itemId.Id).ToList();
                                ittensas.Add(itemId);


                                itensnew.Add(new IfoodItemEnviado()
                                {
                                    ProductMasterCode = itemId.ProductMasterCode,
                                    Id = itemId.Id,
                                    Item = ObterItemCompleto(ittensas, ionIntegracaoId: itemId.IntegrationUuid),
                                    IntegrationUuid = itemId.IntegrationUuid
                                });
                            }



                        }
                    }
                }


                #endregion


                if (itensnew.Any())
                {
                    if (ApiIfoodService != null)
                    {
                        var countLogId1 = LogDebugging(EnumModuleName.Menu, "Editar Itens");
                        // Edits are sent in at most two calls. With 23 items, the first call gets
                        // 10 and the second gets the remaining 13 in one piece.
                        var result1 = await ApiIfoodService.EditarItem(itensnew.Take(10).ToList(), editItemApi,
                            EnumOperationParameters.EditarMenuRapido);
                        var countLogId134 = LogDebugging(EnumModuleName.Menu, "Editar Itens", null, countLogId1);


                        // This list collects error strings from both edit calls. The ?.Count > 0
                        // checks skip a null or empty result.
                        var result1_1 = new List<string>();

                        if (result1?.Count > 0)
                        {
                            result1_1.AddRange(result1);
                        }

                        if (itensnew.Count > 10)
                        {
                            var result1XCD = await ApiIfoodService.EditarItem(itensnew.Skip(10).ToList(), editItemApi,
                                EnumOperationParameters.EditarMenuRapido);

                            if (result1XCD?.Count > 0)
                            {
                                result1_1.AddRange(result1XCD);
                            }
                        }

                        // Every item goes into the batch call, but its result plays no part in
                        // setting ErrosIntegracao.
                        var result2 = await ApiIfoodService.AdicionarBatelada(itensnew);
                        itensnew.ForEach(delegate(IfoodItemEnviado obj)
                        {
                            // Each item takes the first edit error whose text contains its name,
                            // cut to 1024 characters, so a 1500-character message keeps its first
                            // 1024. An item with no matching error gets null.
                            var erro = result1_1.FirstOrDefault((string _) => _.Contains(obj.Item.Name));
                            obj.ErrosIntegracao = erro?.Substring(0, Math.Min(erro.Length, 1024));
                        });
                    
                        // The batch results are appended to the first edit call's list only when
                        // that list is not null.
                        result1?.AddRange(result2);
                    
                        var countLogId2 = LogDebugging(EnumModuleName.Menu, "Salvar BD", $"Itens Salvos : {itensnew.Count}");
                        // All merged items are saved, including those with errors, after
                        // ErrosIntegracao has been set.
                        await RepositoryServices.IFoodIntegrationItensEnviados.SalvarItensIFood(itensnew);
                        var countLogId658 = LogDebugging(EnumModuleName.Menu, "Salvar BD", null, countLogId2);
                    }
                }
        }

        /// <summary>
        /// Builds one ItemApi from entries that share a ProductMasterCode. The list must not be
        /// empty, and Enumerable.First throws unless some entry's IntegrationUuid equals
        /// ionIntegracaoId.
        /// </summary>
        private static ItemApi ObterItemCompleto(
           List<IfoodItemEnviado> itensnew, IEnumerable<string> modifierGroupsNova = null, string ionIntegracaoId = null)
        {
            var result = new ItemApi()
            {
                ProductMasterCode = itensnew[0].ProductMasterCode,
                Id = itensnew[0].Id,
            };

            // Scalar properties come from that single entry. The Set calls below receive the
            // collections of every entry, so options, links, merges and bundles from all entries
            // reach the result.
            result.MergeProperties(itensnew.First(_ => _.IntegrationUuid == ionIntegracaoId).Item);
            result.SetOptionsGroup(itensnew.Select(_ => _.Item.Options));
            result.SetProductsLinked(itensnew.Select(_ => _.Item.ProductsLinked));
            result.SetMerge(itensnew.Select(_ => _.Item.Merge));
            result.SetUnmerge(itensnew.Select(_ => _.Item.Unmerge));
            result.SetBundling(itensnew.Select(_ => _.Item.Bundling));
            result.SetUnbundling(itensnew.Select(_ => _.Item.Unbundling));

            // Extra modifier groups are appended and duplicates removed. A null or empty argument
            // leaves ModifierGroups as merged.
            if (modifierGroupsNova != null && modifierGroupsNova.Any())
                result.ModifierGroups = result.ModifierGroups.Concat(modifierGroupsNova).Distinct().ToList();
            return result;
        }
    }
}
