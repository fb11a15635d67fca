/*
 * Pushes a remapping of an iFood menu to the iFood API and can later revert the add-on
 * (complement) part of it. Aplicar runs in stages: categories, then items, then regular option
 * groups and options, then quick-menu option groups and options. Each stage is wrapped in
 * Executar, which turns a 502 or 503 from the API into an entry in the result's NaoAplicados list
 * instead of an exception. While applying, the option-group and option ids read from the menu
 * snapshot are written into the IfoodRemapeamento history. Desfazer reads those ids back, rebuilds
 * the add-on settings from the stored option-group records, re-sends them, and then empties the id
 * arrays.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Options;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Shifts;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Exceptions;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodRemapeamento
    {
        #region [ INSTANCE VARIABLES ]

        /// <summary>
        /// API client; every iFood call made by this class goes through it, scoped by MerchantId.
        /// </summary>
        private readonly ApiIfood api;
        /// <summary>
        /// Merchant whose menu is read and edited; it is fixed at construction and exposed through
        /// MerchantId.
        /// </summary>
        private readonly string merchantId;
        /// <summary>
        /// Stored snapshots of regular option groups; Desfazer reads them by iFood id to recover
        /// min/max, status and option prices.
        /// </summary>
        private readonly IRepositoryRead<IfoodOptionGroup> ifoodOptionGroupRepositoryRead;
        private readonly IRepositoryBaseWrite<IfoodOptionGroup> ifoodOptionGroupRepositoryWrite;
        /// <summary>
        /// Stored quick-menu option-group records; they are touched only by
        /// AtualizarAtivoProdutoEmpresaMenusRapido.
        /// </summary>
        private readonly IRepositoryRead<IfoodOptionGroupMenuRapido> ifoodOptionGroupMenuRepositoryRead;
        private readonly IRepositoryBaseWrite<IfoodOptionGroupMenuRapido> ifoodOptionGroupMenuRepositoryWrite;

        #endregion

        #region [ CONSTRUCT ]

        /// <summary>
        /// Every dependency is injected here, and nothing is checked for null.
        /// </summary>
        public ApiIfoodRemapeamento
        (
            ApiIfood api,
            string merchantId,
            IRepositoryRead<IfoodOptionGroup> ifoodOptionGroupRepositoryRead,
            IRepositoryBaseWrite<IfoodOptionGroup> ifoodOptionGroupRepositoryWrite,
            IRepositoryRead<IfoodOptionGroupMenuRapido> ifoodOptionGroupMenuRepositoryRead,
            IRepositoryBaseWrite<IfoodOptionGroupMenuRapido> ifoodOptionGroupMenuRepositoryWrite
        )
        {
            this.api = api;
            this.merchantId = merchantId;
            this.ifoodOptionGroupRepositoryRead = ifoodOptionGroupRepositoryRead;
            this.ifoodOptionGroupRepositoryWrite = ifoodOptionGroupRepositoryWrite;
            this.ifoodOptionGroupMenuRepositoryRead = ifoodOptionGroupMenuRepositoryRead;
            this.ifoodOptionGroupMenuRepositoryWrite = ifoodOptionGroupMenuRepositoryWrite;
        }

        /// <summary>
        /// Leaves every field null, so any method that reaches the API or a repository needs the
        /// other constructor or a subclass that overrides the virtual members.
        /// </summary>
        public ApiIfoodRemapeamento()
        {
        }

        #endregion

        #region [ PROPERTIES ]

        /// <summary>
        /// Virtual, so a subclass can supply the merchant; API helpers use this property, while the
        /// builder in EditarCategoriaIfood reads the field directly.
        /// </summary>
        public virtual string MerchantId
        {
            get { return merchantId; }
        }

        #endregion

        #region [ METHODS ]

        /// <summary>
        /// Downloads the merchant's whole menu; callers take one snapshot and look up items, groups
        /// and options in it by id.
        /// </summary>
        public virtual async Task<CardapioIfood> ObterCardapio()
        {
            return await api.ObterCardapio(MerchantId);
        }

        #region [ APLICAR ]

        /// <summary>
        /// Returns as soon as a guarded stage fails, so later stages never run and the failed
        /// stage's description is the last entry in NaoAplicados. Non-gateway API errors propagate
        /// to the caller.
        /// </summary>
        public virtual async Task<ResultadoRemapeamentoIfoodDto> Aplicar(RemapeamentoIfoodDto remapeamento, IfoodRemapeamento historico)
        {
            var resultado = new ResultadoRemapeamentoIfoodDto();

            // Categories go first because the item stage below can move items into categories by
            // IdIfood.
            var reverterCategorias = await Executar(resultado, "Atualizando nomes, ordenação e ativo/inativo das categorias", async () =>
            {
                // Entries without HaMapeamento are ignored in every stage.
                var categoriasMapeadas = remapeamento.Categorias.Where(p => p.HaMapeamento).ToList();
                foreach (var categoriaMapeada in categoriasMapeadas)
                {
                    await EditarCategoriaIfood(categoriaMapeada.IdIfood, new()
                    {
                        id = categoriaMapeada.IdIfood,
                        name = categoriaMapeada.Nome,
                        status = categoriaMapeada.Ativo ? "AVAILABLE" : "UNAVAILABLE",
                        index = categoriaMapeada.Ordenacao,
                    });
                }
            });
            // The variable holds Executar's success flag; false means the categories were not all
            // updated, so nothing else is attempted.
            if (!reverterCategorias) return resultado;

            // Fetched after the category edits so the snapshot reflects them; it is the only menu
            // read during Aplicar, and later stages keep using it after their own edits.
            var cardapio = await ObterCardapio();
            var itens = remapeamento.Itens.Where(p => p.HaMapeamento).ToList();
            var complementos = remapeamento.Complementos.Where(p => p.HaMapeamento).ToList();

            // Items are edited one at a time in three calls: re-enable, update the price, then set
            // the final status and category.
            var reverterItens = await Executar(resultado, "Atualizando preco, ativo/inativo e categoria dos itens", async () =>
            {
                foreach (var itemMapeado in itens)
                {
                    var item = new CategoryItem();
                    // If the item is not in the snapshot, item stays the blank instance created
                    // above, and its status, price and shifts come from that blank object.
                    cardapio.TryObterItem(itemMapeado.IdIfood, ref item);

                    //Deixando as categorias ativas antes de atualizar o preço
                    if (item.status.EqualsIgnoreCase("UNAVAILABLE"))
                        await EditarItemIfood(itemMapeado.IdIfood, item, new()
                        {
                            id = itemMapeado.IdIfood,
                            status = "AVAILABLE"
                        });

                    // The price is sent only when it changes; for example, a snapshot value of
                    // 10.00 and a PrecoAplicar of 12.50 calls AtualizarPreco(merchant, id, 10.00,
                    // 12.50), while 12.50 against 12.50 makes no call.
                    if (Convert.ToDecimal(item.price.value) != itemMapeado.PrecoAplicar)
                        await api.AtualizarPreco(MerchantId, itemMapeado.IdIfood, Convert.ToDecimal(item.price.value), itemMapeado.PrecoAplicar);

                    // When the app category is not set, the item is re-sent with the category it
                    // already belongs to in the snapshot, so the edit only changes status.
                    await EditarItemIfood(itemMapeado.IdIfood, item, new()
                    {
                        id = itemMapeado.IdIfood,
                        status = itemMapeado.Ativo ? "AVAILABLE" : "UNAVAILABLE",
                        categoryId = itemMapeado.CategoriaApp is not null
                            ? itemMapeado.CategoriaApp.IdIfood
                            : cardapio.ObterCategoriaAoQualItemPertence(itemMapeado.IdIfood).id,
                    });
                }
            });
            // Like the category stage, a failed item stage stops before any add-on is touched.
            if (!reverterItens) return resultado;

            // Both add-on helpers return true once their inner steps finish, so these early
            // returns only come into play if that changes; a gateway failure inside them is still
            // recorded in NaoAplicados.
            if (!await EditarComplementos(cardapio, complementos, resultado, historico)) return resultado;
            if (!await EditarComplementosMenusRapido(cardapio, complementos, resultado, historico)) return resultado;

            return resultado;
        }

        /// <summary>
        /// Sends min/max for each mapped option group, then stores the snapshot's option-group ids
        /// in historico so Desfazer can find them. The success flag from Executar is not passed
        /// back to the caller.
        /// </summary>
        private async Task UnicategoryEditarGrupoOpcoes(CardapioIfood cardapio, List<RemapeamentoComplementoIfoodDto> complementos, ResultadoRemapeamentoIfoodDto resultado, IfoodRemapeamento historico)
        {
            var reverterOptionGroupsHashIds = await Executar(resultado, "Atualizando configurações dos grupos de complementos", async () =>
            {
                // Flattens catalog, category, item and option group; a group shared by several
                // items appears once per item, hence DistinctBy on id below.
                var categoryItemOptionGroups = cardapio.Catalogos
                    .SelectMany(p => p.categorias)
                    .SelectMany(p => p.itens)
                    .SelectMany(p => p.option_group);

                // Entries that agree on id, min and max collapse to one API call; two entries for
                // group g1 with max 2 and max 3 both survive and are sent in list order.
                var complementosMapeados = complementos
                    .DistinctBy(p => new
                    {
                        p.IdIfood,
                        p.MinSelecoes,
                        p.MaxSelecoes
                    })
                    .ToList();

                foreach (var complemento in complementosMapeados)
                {
                    var option = new CategoryItemOptionGroups();
                    // A group not found in the snapshot leaves option blank, so its
                    // shiftsApplyOptionGroup2 comes from a fresh object.
                    cardapio.TryObterOptionGroup(complemento.IdIfood, ref option);

                    await EditarGrupoOpcaoIfood(complemento.IdIfood, option, new()
                    {
                        id = complemento.IdIfood,
                        min = complemento.MinSelecoes,
                        max = complemento.MaxSelecoes,
                    });
                }

                // Runs only after every edit above succeeded, and records every option group in
                // the snapshot, not just the mapped ones.
                historico.OptionGroupsHashIdsRemapeados = categoryItemOptionGroups
                    .DistinctBy(p => p.id)
                    .Select(p => p.id).ToArray();
            });
        }

        /// <summary>
        /// Sends status, price and shifts for each option of the mapped groups, then records every
        /// option id in the snapshot in historico.
        /// </summary>
        private async Task UnicategoryEditarOpcoes(CardapioIfood cardapio, List<RemapeamentoComplementoIfoodDto> complementos, ResultadoRemapeamentoIfoodDto resultado, IfoodRemapeamento historico)
        {
            var reverterOptionHashIds = await Executar(resultado, "Atualizando configurações das opções de complementos", async () =>
            {
                var categoryItemOptionGroups = cardapio.Catalogos
                    .SelectMany(p => p.categorias)
                    .SelectMany(p => p.itens)
                    .SelectMany(p => p.option_group);

                // Pairs each option with its group id, because the API addresses an option through
                // its group; the same option under two groups gives two rows.
                var itensGrupoOpcoes = complementos
                    .SelectMany(p => p.Itens.Select(i => new
                    {
                        GroupId = p.IdIfood,
                        i.IdIfood,
                        i.Ativo,
                        i.PrecoAplicar,
                        i.Adicional
                    }))
                    .DistinctBy(p => new
                    {
                        p.GroupId,
                        p.IdIfood,
                        p.Ativo,
                        p.Adicional,
                        p.PrecoAplicar
                    })
                    .ToList();

                foreach (var item in itensGrupoOpcoes)
                {
                    var option = new CategoryItemOptions();
                    cardapio.TryObterOption(item.GroupId, item.IdIfood, ref option);

                    // The price sent is the option's current price in the snapshot, with missing
                    // values as 0; PrecoAplicar only affects which rows count as duplicates.
                    await EditarOpcaoIfood(item.GroupId, item.IdIfood, option, new()
                    {
                        id = item.IdIfood,
                        status = item.Ativo ? "AVAILABLE" : "UNAVAILABLE",
                        Price = ObterPriceApplyOptionDtoParaAtualizarOption(option),
                        shifts = option.shifts.ToListEmptyWhenNull(),
                    });
                }

                // Like the group ids, this is set only when every option edit succeeded.
                historico.OptionHashIdsRemapeados = categoryItemOptionGroups.SelectMany(p => p.options)
                    .DistinctBy(p => p.id)
                    .Select(p => p.id).ToArray();
            });
        }

        #endregion

        #region [ DESFAZER ]

        /// <summary>
        /// Reverts in the opposite order to Aplicar: quick-menu add-ons first, then regular ones.
        /// Categories and items are left as they are.
        /// </summary>
        public virtual async Task<ResultadoRemapeamentoIfoodDto> Desfazer(IfoodRemapeamento historico)
        {
            var resultado = new ResultadoRemapeamentoIfoodDto();
            // Rebuilt from historico before the menu is fetched; empty id arrays give an empty
            // list, and both revert stages then only clear the arrays.
            var complementos = await ObterComplementos(historico);

            var cardapio = await ObterCardapio();

            // Both revert stages use the same complement list; the quick-menu stage narrows it to
            // entries with MenusRapidoIfood.
            if (!await DesfazerComplementosMenusRapido(cardapio, complementos, resultado, historico)) return resultado;
            if (!await DesfazerComplementos(cardapio, complementos, resultado, historico)) return resultado;

            return resultado;
        }

        #endregion

        #region [ OUTHERS ]

        //Esse metodo executa a ação e
        // caso ocorra um erro de comunicação com o iFood, retorna false e incrementa a lista de remapeamentos não aplicados.
        // Obs: Geralmente o erro ocorre quando o iFood não reconhece que você mudou o nome de uma categoria, p.e.
        static async Task<bool> Executar(ResultadoRemapeamentoIfoodDto resultado, string descricao, Func<Task> acao)
        {
            // acao runs exactly once with no retry, and anything it changed before failing stays
            // changed.
            try
            {
                await acao();
            }
            catch (ApiException ex)
            {
                // Only 502 and 503 count as "not applied"; a 400, for example, is rethrown, and
                // exceptions that are not ApiException are not caught at all.
                if (ex.StatusCode == HttpStatusCode.BadGateway || ex.StatusCode == HttpStatusCode.ServiceUnavailable)
                {
                    resultado.NaoAplicados.Add(descricao);
                    return false;
                }
                else
                {
                    // Rethrown with the original stack, and the description is not added to
                    // NaoAplicados.
                    throw;
                }
            }

            return true;
        }

        /// <summary>
        /// Same flattening as the inline queries in the stage methods, so a group shared by several
        /// items is yielded once per item.
        /// </summary>
        private static IEnumerable<CategoryItemOptionGroups> ObterOptionGroups(CardapioIfood cardapio)
        {
            return cardapio.Catalogos
                .SelectMany(p => p.categorias)
                .SelectMany(p => p.itens)
                .SelectMany(p => p.option_group);
        }

        #region [ Complementos ]

        /// <summary>
        /// Turns the history's id arrays back into complement DTOs from the stored option-group
        /// records, one DTO per stored group id in history order.
        /// </summary>
        private async Task<List<RemapeamentoComplementoIfoodDto>> ObterComplementos(IfoodRemapeamento historico)
        {
            var complementos = new List<RemapeamentoComplementoIfoodDto>();

            foreach (var optionGroupHashId in historico.OptionGroupsHashIdsRemapeados)
            {
                // Query is expected to yield a single record per iFood group id; its stored Min,
                // Max and status become the values to restore.
                var ifoodOptionGroup = ifoodOptionGroupRepositoryRead.Query(p => p.IdIfood == optionGroupHashId);
                complementos.Add(new RemapeamentoComplementoIfoodDto
                {
                    IdIfood = optionGroupHashId,
                    MinSelecoes = ifoodOptionGroup.Min,
                    MaxSelecoes = ifoodOptionGroup.Max,
                    Nome = ifoodOptionGroup.Nome,
                    Ativo = ifoodOptionGroup.Ativo == "AVAILABLE",
                    Originalizacao = ifoodOptionGroup.Origem,
                    IdsProdutos = ifoodOptionGroup.ProdutoEmpresaId
                });
            }

            // Options are attached to DTOs only after all groups exist, so an option is found
            // whatever order the arrays are in.
            foreach (var optionHashId in historico.OptionHashIdsRemapeados)
            {
                // Finds the stored group that owns this option and takes the first matching option
                // inside it.
                var ifoodOptionGroup = ifoodOptionGroupRepositoryRead.Query(p => p.Options.Any(o => o.IdIfood == optionHashId));
                var option = ifoodOptionGroup.Options.First(p => p.IdIfood == optionHashId);
                // An option whose owning group is not among the remapped group ids is skipped.
                var complemento = complementos.FirstOrDefault(p => p.IdIfood == ifoodOptionGroup.IdIfood);
                if (complemento is not null)
                {
                    complemento.Itens.Add(new RemapeamentoComplementoItemIfoodDto
                    {
                        IdIfood = option.IdIfood,
                        Ativo = option.Ativo == "AVAILABLE",
                        PrecoAplicar = option.Price,
                        Adicional = option.ItemEntity is not null ? option.ItemEntity.Adicional : false,
                        IdProdutoEmpresa = option.ItemEntity is not null ? option.ItemEntity.Id : ObjectId.Empty
                    });
                }
            }

            return complementos;
        }

        /// <summary>
        /// Groups are edited before their options; each step is guarded separately, and a failure
        /// in the first does not stop the second.
        /// </summary>
        private async Task<bool> EditarComplementos(CardapioIfood cardapio, List<RemapeamentoComplementoIfoodDto> complementos, ResultadoRemapeamentoIfoodDto resultado, IfoodRemapeamento historico)
        {
            await UnicategoryEditarGrupoOpcoes(cardapio, complementos, resultado, historico);
            await UnicategoryEditarOpcoes(cardapio, complementos, resultado, historico);

            return true;
        }

        /// <summary>
        /// Unlike the Unicategory methods, each guarded step here reports its result, so a gateway
        /// failure on groups skips the options and returns false to Desfazer.
        /// </summary>
        private async Task<bool> DesfazerComplementos(CardapioIfood cardapio, List<RemapeamentoComplementoIfoodDto> complementos, ResultadoRemapeamentoIfoodDto resultado, IfoodRemapeamento historico)
        {
            var reverterOptionGroups = await Executar(resultado, "Atualizando configurações dos grupos de complementos", async () =>
            {
                var complementosGruposOpcoesMapeados = complementos
                    .DistinctBy(p => new
                    {
                        p.IdIfood,
                        p.MinSelecoes,
                        p.MaxSelecoes
                    })
                    .ToList();

                foreach (var complemento in complementosGruposOpcoesMapeados)
                {
                    var option = new CategoryItemOptionGroups();
                    cardapio.TryObterOptionGroup(complemento.IdIfood, ref option);

                    await EditarGrupoOpcaoIfood(complemento.IdIfood, option, new()
                    {
                        id = complemento.IdIfood,
                        min = complemento.MinSelecoes,
                        max = complemento.MaxSelecoes,
                    });
                }

                // The array is cleared only after every group edit succeeded, so a failed revert
                // keeps the ids for another attempt.
                historico.OptionGroupsHashIdsRemapeados = Array.Empty<string>();
            });
            // Stops before options, leaving OptionHashIdsRemapeados untouched.
            if (!reverterOptionGroups) return false;

            var reverterOptionHashIds = await Executar(resultado, "Atualizando configurações das opções de complementos", async () =>
            {
                var itensGrupoOpcoes = complementos
                    .SelectMany(p => p.Itens.Select(i => new
                    {
                        GroupId = p.IdIfood,
                        i.IdIfood,
                        i.Ativo,
                        i.PrecoAplicar,
                        i.Adicional
                    }))
                    .DistinctBy(p => new
                    {
                        p.GroupId,
                        p.IdIfood,
                        p.Ativo,
                        p.Adicional,
                        p.PrecoAplicar
                    })
                    .ToList();

                foreach (var item in itensGrupoOpcoes)
                {
                    var option = new CategoryItemOptions();
                    cardapio.TryObterOption(item.GroupId, item.IdIfood, ref option);

                    await EditarOpcaoIfood(item.GroupId, item.IdIfood, option, new()
                    {
                        id = item.IdIfood,
                        status = item.Ativo ? "AVAILABLE" : "UNAVAILABLE",
                        Price = ObterPriceDtoParaAtualizarOption(option),
                        shifts = option.shifts.ToListEmptyWhenNull(),
                    });
                }

                // Cleared only if every option edit succeeded.
                historico.OptionHashIdsRemapeados = Array.Empty<string>();
            });
            if (!reverterOptionHashIds) return false;

            return true;
        }

        #endregion

        #region [ Complementos Menu Rapido ]

        /// <summary>
        /// Quick-menu counterpart of UnicategoryEditarGrupoOpcoes: it looks groups up through
        /// TryObterOptionGroupMenuRapido and records ids in the menu-rapido history field.
        /// </summary>
        private async Task UnicategoryEditarGrupoOpcoesMenuRapido(CardapioIfood cardapio, List<RemapeamentoComplementoIfoodDto> complementos, ResultadoRemapeamentoIfoodDto resultado, IfoodRemapeamento historico)
        {
            var reverterOptionGroupsHashIds = await Executar(resultado, "Atualizando configurações dos grupos de complementos do MENU RAPIDO", async () =>
            {
                var categoryItemOptionGroups = cardapio.Catalogos
                    .SelectMany(p => p.categorias)
                    .SelectMany(p => p.itens)
                    .SelectMany(p => p.option_group);

                var complementosMapeados = complementos
                    .DistinctBy(p => new
                    {
                        p.IdIfood,
                        p.MinSelecoes,
                        p.MaxSelecoes
                    })
                    .ToList();

                foreach (var complemento in complementosMapeados)
                {
                    var option = new CategoryItemOptionGroups();
                    // If the group is missing from the quick-menu lookup, option stays blank and
                    // its shifts come from the new instance.
                    cardapio.TryObterOptionGroupMenuRapido(complemento.IdIfood, ref option);

                    await EditarGrupoOpcaoIfood(complemento.IdIfood, option, new()
                    {
                        id = complemento.IdIfood,
                        min = complemento.MinSelecoes,
                        max = complemento.MaxSelecoes,
                    });
                }

                // Records every option group in the snapshot, so with the same snapshot it holds
                // the same ids as OptionGroupsHashIdsRemapeados.
                historico.OptionGroupsHashIdsMenuRapidoRemapeados = categoryItemOptionGroups
                    .DistinctBy(p => p.id)
                    .Select(p => p.id).ToArray();
            });
        }

        /// <summary>
        /// Quick-menu counterpart of UnicategoryEditarOpcoes; it receives the list already filtered
        /// by EditarComplementosMenusRapido.
        /// </summary>
        private async Task UnicategoryEditarOpcoesMenuRapido(CardapioIfood cardapio, List<RemapeamentoComplementoIfoodDto> complementosMapeados, ResultadoRemapeamentoIfoodDto resultado, IfoodRemapeamento historico)
        {
            var reverterOptionHashIds = await Executar(resultado, "Atualizando configurações das opções de complementos do MENU RAPIDO", async () =>
            {
                var categoryItemOptionGroups = cardapio.Catalogos
                    .SelectMany(p => p.categorias)
                    .SelectMany(p => p.itens)
                    .SelectMany(p => p.option_group);

                var itensGrupoOpcoes = complementosMapeados
                    .SelectMany(p => p.Itens.Select(i => new
                    {
                        GroupId = p.IdIfood,
                        i.IdIfood,
                        i.Ativo,
                        i.PrecoAplicar,
                        i.Adicional
                    }))
                    .DistinctBy(p => new
                    {
                        p.GroupId,
                        p.IdIfood,
                        p.Ativo,
                        p.Adicional,
                        p.PrecoAplicar
                    })
                    .ToList();

                foreach (var item in itensGrupoOpcoes)
                {
                    var option = new CategoryItemOptions();
                    cardapio.TryObterOptionMenuRapido(item.GroupId, item.IdIfood, ref option);

                    await EditarOpcaoIfood(item.GroupId, item.IdIfood, option, new()
                    {
                        id = item.IdIfood,
                        status = item.Ativo ? "AVAILABLE" : "UNAVAILABLE",
                        Price = ObterPriceApplyOptionDtoParaAtualizarOption(option),
                        shifts = option.shifts.ToListEmptyWhenNull(),
                    });
                }

                // Like the group ids, this records every option in the snapshot and is set only if
                // all edits succeeded.
                historico.OptionHashIdsMenuRapidoRemapeados = categoryItemOptionGroups.SelectMany(p => p.options)
                    .DistinctBy(p => p.id)
                    .Select(p => p.id).ToArray();
            });
        }

        /// <summary>
        /// Only complements linked to at least one quick menu are sent again through the quick-menu
        /// lookups; an empty filtered list still runs both steps and rewrites the history arrays.
        /// </summary>
        private async Task<bool> EditarComplementosMenusRapido(CardapioIfood cardapio, List<RemapeamentoComplementoIfoodDto> complementos, ResultadoRemapeamentoIfoodDto resultado, IfoodRemapeamento historico)
        {
            // MenusRapidoIfood must not be null here, or Any throws.
            var complementosMapeados = complementos.Where(p => p.MenusRapidoIfood.Any()).ToList();

            await UnicategoryEditarGrupoOpcoesMenuRapido(cardapio, complementosMapeados, resultado, historico);
            await UnicategoryEditarOpcoesMenuRapido(cardapio, complementosMapeados, resultado, historico);

            return true;
        }

        /// <summary>
        /// Returns false to Desfazer on a gateway failure, which skips the regular-complement
        /// revert.
        /// </summary>
        private async Task<bool> DesfazerComplementosMenusRapido(CardapioIfood cardapio, List<RemapeamentoComplementoIfoodDto> complementos, ResultadoRemapeamentoIfoodDto resultado, IfoodRemapeamento historico)
        {
            // Same filter as the apply side, applied to complements rebuilt by ObterComplementos.
            var complementosMapeados = complementos.Where(p => p.MenusRapidoIfood.Any()).ToList();

            var reverterOptionGroups = await Executar(resultado, "Atualizando configurações dos grupos de complementos do MENU RAPIDO", async () =>
            {
                var complementosGruposOpcoesMapeados = complementosMapeados
                    .DistinctBy(p => new
                    {
                        p.IdIfood,
                        p.MinSelecoes,
                        p.MaxSelecoes
                    })
                    .ToList();

                foreach (var complemento in complementosGruposOpcoesMapeados)
                {
                    var option = new CategoryItemOptionGroups();
                    cardapio.TryObterOptionGroupMenuRapido(complemento.IdIfood, ref option);

                    await EditarGrupoOpcaoIfood(complemento.IdIfood, option, new()
                    {
                        id = complemento.IdIfood,
                        min = complemento.MinSelecoes,
                        max = complemento.MaxSelecoes,
                    });
                }

                historico.OptionGroupsHashIdsMenuRapidoRemapeados = Array.Empty<string>();
            });
            if (!reverterOptionGroups) return false;

            var reverterOptionHashIds = await Executar(resultado, "Atualizando configurações das opções de complementos do MENU RAPIDO", async () =>
            {
                var itensGrupoOpcoes = complementosMapeados
                    .SelectMany(p => p.Itens.Select(i => new
                    {
                        GroupId = p.IdIfood,
                        i.IdIfood,
                        i.Ativo,
                        i.PrecoAplicar,
                        i.Adicional
                    }))
                    .DistinctBy(p => new
                    {
                        GroupId = p.GroupId,
                        IdIfood = p.IdIfood,
                        p.Ativo,
                        p.Adicional,
                        p.PrecoAplicar
                    })
                    .ToList();

                foreach (var item in itensGrupoOpcoes)
                {
                    var option = new CategoryItemOptions();
                    cardapio.TryObterOptionMenuRapido(item.GroupId, item.IdIfood, ref option);

                    await EditarOpcaoIfood(item.GroupId, item.IdIfood, option, new()
                    {
                        id = item.IdIfood,
                        status = item.Ativo ? "AVAILABLE" : "UNAVAILABLE",
                        Price = ObterPriceDtoParaAtualizarOption(option),
                        shifts = option.shifts.ToListEmptyWhenNull(),
                    });
                }

                historico.OptionHashIdsMenuRapidoRemapeados = Array.Empty<string>();
            });
            if (!reverterOptionHashIds) return false;

            return true;
        }

        /// <summary>
        /// Marks one stored quick-menu record, matched by company product, iFood id and additional
        /// flag, as UNAVAILABLE and saves it; it returns true after the save completes.
        /// </summary>
        private async Task<bool> AtualizarAtivoProdutoEmpresaMenusRapido(ObjectId produtoEmpresa, string idIfood, bool adicional)
        {
            var ifoodOptionGroupMenuRapido = ifoodOptionGroupMenuRepositoryRead.Query(
                p => p.ProdutoEmpresaId == produtoEmpresa &&
                     p.IdIfood == idIfood &&
                     p.Adicional == adicional);

            // Only the local record changes; no iFood API call is made.
            ifoodOptionGroupMenuRapido.Ativo = "UNAVAILABLE";

            await ifoodOptionGroupMenuRepositoryWrite.HandleItemAsync(ifoodOptionGroupMenuRapido);

            return true;
        }

        /// <summary>
        /// Same as the quick-menu version, but against the regular option-group repository.
        /// </summary>
        private async Task<bool> AtualizarAtivoProdutoEmpresa(ObjectId produtoEmpresa, string idIfood, bool adicional)
        {
            var ifoodOptionGroup = ifoodOptionGroupRepositoryRead.Query(
                p => p.ProdutoEmpresaId == produtoEmpresa &&
                     p.IdIfood == idIfood &&
                     p.Adicional == adicional);

            ifoodOptionGroup.Ativo = "UNAVAILABLE";

            await ifoodOptionGroupRepositoryWrite.HandleItemAsync(ifoodOptionGroup);

            return true;
        }

        #endregion

        #region [ APIs Iterações ]

        /// <summary>
        /// Edits a category by id through AtualizarCategoria; this is the overload Aplicar uses.
        /// </summary>
        private Task EditarCategoriaIfood(string categoryId, EditCategory category)
        {
            return api.AtualizarCategoria(MerchantId, categoryId, category);
        }

        /// <summary>
        /// Builds a PATCH from an existing Category, copying its id, name, index and status and
        /// adding codigo as the external code under the given catalog.
        /// </summary>
        private Task EditarCategoriaIfood(string catalogId, Category categoria, string codigo)
        {
            return api.PatchAsync<EditCategory, Category>(EditCategory.Criar()
                .ComMerchantId(merchantId)
                .ComCatalogId(catalogId)
                .ComCategoryId(categoria.id)
                .ComName(categoria.name)
                .ComExternalCode(codigo)
                .ComIndex(categoria.index)
                .ComStatus(categoria.status));
        }

        /// <summary>
        /// Sends an item edit that carries only the id.
        /// </summary>
        private Task EditarItemIfood(string itemId)
        {
            return api.AtualizarItem(MerchantId, new()
            {
                id = itemId
            }, itemId);
        }

        private Task EditarItemIfood(string itemId, EditItem editItem)
        {
            return api.AtualizarItem(MerchantId, editItem, itemId);
        }

        /// <summary>
        /// Attaches the item's current shifts to the edit so its availability schedule is sent
        /// along; null shifts go through ToListEmptyWhenNull.
        /// </summary>
        private Task EditarItemIfood(string itemId, CategoryItem item, EditItem editItem)
        {
            return api.AtualizarItem(
                MerchantId,
                editItem.ComShifts(item.shifts.ToListEmptyWhenNull()),
                itemId);
        }

        /// <summary>
        /// Sends the group's shiftsApplyOptionGroup2 from the snapshot together with the new
        /// min/max.
        /// </summary>
        private Task EditarGrupoOpcaoIfood(string optionGroupId, CategoryItemOptionGroups option, EditOptionGroup editOptionGroup)
        {
            return api.AtualizarGrupoOpcao(MerchantId, option.shiftsApplyOptionGroup2, editOptionGroup, optionGroupId);
        }

        private Task EditarOpcaoIfood(string optionGroupId, string optionId, EditOption option)
        {
            return api.AtualizarOpcao(MerchantId, optionGroupId, optionId, option);
        }

        /// <summary>
        /// The request sent is editOption alone; opcao is not read.
        /// </summary>
        private Task EditarOpcaoIfood(string optionGroupId, string optionId, CategoryItemOptions opcao, EditOption editOption)
        {
            return api.AtualizarOpcao(MerchantId, optionGroupId, optionId, editOption);
        }

        /// <summary>
        /// Creates an option inside the given group; opcao is not read.
        /// </summary>
        private Task CriarOpcaoIfood(string optionGroupId, CategoryItemOptions opcao, CreateOption editOption)
        {
            return api.CriarOpcao(MerchantId, optionGroupId, editOption);
        }

        #endregion

        /// <summary>
        /// Used on the apply side: a missing Price, or a null value inside it, becomes 0. For
        /// example, Price {value null, originalValue 15} gives {0, 15}.
        /// </summary>
        private static Price ObterPriceApplyOptionDtoParaAtualizarOption(CategoryItemOptions opcao)
        {
            return new()
            {
                value = opcao.Price is not null ? opcao.Price.value.GetValueOrDefault() : 0,
                originalValue = opcao.Price is not null ? opcao.Price.originalValue.GetValueOrDefault() : 0,
            };
        }

        /// <summary>
        /// Used on the revert side: a missing Price gives {0, 0}, but the inner value and
        /// originalValue are copied as they are, without GetValueOrDefault.
        /// </summary>
        private static Price ObterPriceDtoParaAtualizarOption(CategoryItemOptions opcao)
        {
            return new()
            {
                value = opcao.Price is not null ? opcao.Price.value : 0,
                originalValue = opcao.Price is not null ? opcao.Price.originalValue : 0,
            };
        }

        #endregion

        #endregion
    }
}
