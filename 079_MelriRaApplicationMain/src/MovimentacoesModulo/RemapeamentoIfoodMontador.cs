/*
 * Builds, without saving anything, a preview of how the restaurant's cardápios and quick menus
 * would map onto an iFood catalog. Montar first turns each Cardapio and MenuRapido into a
 * destination with priced item options. It also gathers add-ons, restaurant observations and
 * presets into one pool of complement options. Each iFood category is then matched to a
 * destination by external code or by name, and its items are paired greedily inside every
 * destination; those pairings decide which system add-ons are preferred when iFood complement
 * options are matched, so categories must be built before complements. The Resumir methods
 * separately describe a single item, add-on or text for display, and all name matching uses one
 * bigram Dice score with a 0.5 cutoff.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Calcula, sem persistir nada, como o cardápio do restaurante seria refletido no iFood: quais categorias, itens
    /// e complementos cada destino teria, em que ordem e com qual preço.
    /// </summary>
    public static class RemapeamentoIfoodMontador
    {
        /// <summary>Semelhança mínima para que um pareamento seja sugerido.</summary>
        private const double SimilaridadeMinima = 0.5;

        /// <param name="precos">Preço de venda do sistema por produto, para mostrar o que mudaria lado a lado.</param>
        public static RemapeamentoIfoodDto Montar(CardapioIfood cardapioIfood,
                                                  IEnumerable<Cardapio> cardapios,
                                                  IEnumerable<MenuRapido> menus,
                                                  IEnumerable<ObservacaoRestaurante> observacoes,
                                                  IEnumerable<PredefinicaoMenuRapido> predefinicoes,
                                                  IDictionary<string, decimal> precos)
        {
            // Destinations come first because category matching, item pairing and add-on hints all
            // look options up by their Codigo; item prices are read from precos using the product
            // id string as key.
            List<RemapeamentoDestinoIfoodDto> destinos = MontarDestinos(cardapios.ToListEmptyWhenNull(), menus.ToListEmptyWhenNull(), precos);
            // The complement pool depends only on the system data, not on the iFood catalog, so
            // its order relative to the categories does not matter.
            List<RemapeamentoOpcaoIfoodDto> opcoesComplemento = MontarOpcoesComplemento(cardapios.ToListEmptyWhenNull(), menus.ToListEmptyWhenNull(), observacoes, predefinicoes, precos);
            // One entry is built per category per catalog, so a category present in two catalogs
            // yields two entries, each matched on its own.
            List<RemapeamentoCategoriaIfoodDto> categorias = cardapioIfood.Catalogos
                .SelectMany(catalogo => catalogo.Categorias.Select(categoria => MontarCategoria(catalogo, categoria, destinos)))
                .ToList();
            // Must run after the categories exist, since it reads the CodigoItem each iFood item
            // was paired with.
            var adicionaisSugeridos = AdicionaisSugeridosPorItem(categorias, destinos);
            // Complements are built last because they need both the option pool and the add-on
            // hints gathered per iFood item.
            return new RemapeamentoIfoodDto
            {
                Destinos = destinos,
                OpcoesComplemento = opcoesComplemento,
                Categorias = categorias,
                Complementos = MontarComplementos(cardapioIfood, opcoesComplemento, adicionaisSugeridos)
            };
        }

        /// <summary>
        /// Produtos que o cardápio e os menus do restaurante realmente usam (item, adicional, produto do menu e o adicional
        /// de cada um).
        /// </summary>
        public static IEnumerable<ObjectId> ProdutosReferenciados(IEnumerable<Cardapio> cardapios, IEnumerable<MenuRapido> menus)
        {
            // Null lists are treated as empty, so a cardápio or menu without items simply
            // contributes nothing.
            var itensCardapio = cardapios.ToListEmptyWhenNull()
                .SelectMany(cardapio => cardapio.ItensCardapio.ToListEmptyWhenNull());
            var itensMenu = menus.ToListEmptyWhenNull()
                .SelectMany(menu => menu.ItensMenuRapido.ToListEmptyWhenNull());
            // Each item yields its own product followed by its add-on products; menu items collect
            // add-ons from all of their groups. Distinct leaves each product id once even when
            // many items share it, and ToList returns a finished list rather than a lazy query.
            return itensCardapio.SelectMany(item => new[] { item.ProdutoEmpresaReferencia }.Concat(item.Adicionais.ToListEmptyWhenNull().Select(adicional => adicional.ProdutoEmpresaReferencia)))
                .Concat(itensMenu.SelectMany(item => new[] { item.ProdutoEmpresaReferencia }.Concat(item.GruposMenu.ToListEmptyWhenNull().SelectMany(grupo => grupo.Adicionais.ToListEmptyWhenNull()).Select(adicional => adicional.ProdutoEmpresaReferencia))))
                .Distinct()
                .ToList();
        }

        /// <summary>Cardápios e menus do sistema, como candidatos a aparecer no iFood.</summary>
        private static List<RemapeamentoDestinoIfoodDto> MontarDestinos(List<Cardapio> cardapios, List<MenuRapido> menus, IDictionary<string, decimal> precos)
        {
            // Cardápios are marked Menu = false and quick menus Menu = true, then both are merged
            // into a single list sorted by description, which is also the order MaisParecido walks
            // when names tie.
            return cardapios.Select(cardapio => new RemapeamentoDestinoIfoodDto
            {
                Codigo = cardapio.Id.ToStringEmptyWhenDefault(),
                Descricao = cardapio.Descricao,
                Menu = false,
                Itens = cardapio.ItensCardapio.ToListEmptyWhenNull().Select(item => MontarOpcaoItem(
                    item.Id.ToStringEmptyWhenDefault(),
                    item.ProdutoEmpresaReferencia.ToStringEmptyWhenDefault(),
                    item.DescricaoTela,
                    precos,
                    item.Adicionais.ToListEmptyWhenNull().Select(adicional => adicional.ProdutoEmpresaReferencia)))
                .ToList()
            })
            .Concat(menus.Select(menu => new RemapeamentoDestinoIfoodDto
            {
                Codigo = menu.Id.ToStringEmptyWhenDefault(),
                Descricao = menu.Descricao,
                Menu = true,
                Itens = menu.ItensMenuRapido.ToListEmptyWhenNull().Select(item => MontarOpcaoItem(
                    item.Id.ToStringEmptyWhenDefault(),
                    item.ProdutoEmpresaReferencia.ToStringEmptyWhenDefault(),
                    item.DescricaoTela,
                    precos,
                    item.GruposMenu.ToListEmptyWhenNull().SelectMany(grupo => grupo.Adicionais.ToListEmptyWhenNull()).Select(adicional => adicional.ProdutoEmpresaReferencia)))
                .ToList()
            }))
            .OrderBy(x => x.Descricao)
            .ToList();
        }

        /// <summary>
        /// Codigo is the system item's own id while CodigoProduto is the product it references, so
        /// two items selling the same product remain separate pairing targets. Adicionais holds
        /// each add-on product id once and is read later by AdicionaisSugeridosPorItem.
        /// </summary>
        private static RemapeamentoOpcaoIfoodDto MontarOpcaoItem(string codigo, string codigoProduto, string descricao, IDictionary<string, decimal> precos, IEnumerable<ObjectId> adicionais)
        {
            return new RemapeamentoOpcaoIfoodDto
            {
                Codigo = codigo,
                CodigoProduto = codigoProduto,
                Descricao = descricao,
                Preco = PrecoSistema(precos, codigoProduto),
                Adicionais = adicionais.Select(adicional => adicional.ToStringEmptyWhenDefault()).Distinct().ToList()
            };
        }

        /// <summary>
        /// Yields null rather than zero when precos has no entry for the product, so a missing
        /// price stays distinguishable from a zero price.
        /// </summary>
        private static decimal? PrecoSistema(IDictionary<string, decimal> precos, string codigoProduto)
        {
            decimal preco;
            return precos.TryGetValue(codigoProduto, out preco) ? preco : (decimal?)null;
        }

        /// <summary>Opções que um item de complemento pode ter: adicional de item, adicional de menu, observação e predefinição.</summary>
        private static List<RemapeamentoOpcaoIfoodDto> MontarOpcoesComplemento(List<Cardapio> cardapios,
                                                                               List<MenuRapido> menus,
                                                                               IEnumerable<ObservacaoRestaurante> observacoes,
                                                                               IEnumerable<PredefinicaoMenuRapido> predefinicoes,
                                                                               IDictionary<string, decimal> precos)
        {
            // Cardápio add-ons, reduced to product and screen text so they can be merged with menu
            // add-ons.
            var adicionaisCardapio = cardapios
                .SelectMany(cardapio => cardapio.ItensCardapio.ToListEmptyWhenNull())
                .SelectMany(item => item.Adicionais.ToListEmptyWhenNull())
                .Select(adicional => new { Produto = adicional.ProdutoEmpresaReferencia, Descricao = adicional.DescricaoTela });
            // Menu add-ons sit one level deeper, inside each item's groups.
            var adicionaisMenu = menus
                .SelectMany(menu => menu.ItensMenuRapido.ToListEmptyWhenNull())
                .SelectMany(item => item.GruposMenu.ToListEmptyWhenNull())
                .SelectMany(grupo => grupo.Adicionais.ToListEmptyWhenNull())
                .Select(adicional => new { Produto = adicional.ProdutoEmpresaReferencia, Descricao = adicional.DescricaoTela });

            // Grouping by product merges an add-on used by several items into one option whose
            // text is taken from its first occurrence, and cardápio add-ons precede menu ones in
            // that order. For these options Codigo and CodigoProduto are both the product id.
            // Observations and presets get no price and use their own id as code. The whole pool
            // is sorted by description.
            return adicionaisCardapio.Concat(adicionaisMenu)
                .GroupBy(x => x.Produto)
                .Select(x => new RemapeamentoOpcaoIfoodDto
                {
                    Codigo = x.Key.ToStringEmptyWhenDefault(),
                    CodigoProduto = x.Key.ToStringEmptyWhenDefault(),
                    Descricao = x.First().Descricao,
                    Tipo = TipoComplementoIfood.ProdutoItem,
                    Preco = PrecoSistema(precos, x.Key.ToStringEmptyWhenDefault())
                })
                .Concat(observacoes.ToListEmptyWhenNull().Select(x => new RemapeamentoOpcaoIfoodDto
                {
                    Codigo = x.Id.ToStringEmptyWhenDefault(),
                    Descricao = x.Descricao,
                    Tipo = TipoComplementoIfood.ObservacaoRestaurante
                }))
                .Concat(predefinicoes.ToListEmptyWhenNull().Select(x => new RemapeamentoOpcaoIfoodDto
                {
                    Codigo = x.Id.ToStringEmptyWhenDefault(),
                    Descricao = x.Descricao,
                    Tipo = TipoComplementoIfood.ObservacaoPredefinida
                }))
                .OrderBy(x => x.Descricao)
                .ToList();
        }

        /// <summary>
        /// Suggests a destination for one iFood category and precomputes, for every destination,
        /// how the category's items would pair with that destination's items.
        /// </summary>
        private static RemapeamentoCategoriaIfoodDto MontarCategoria(CatalogoIfood catalogo,
                                                                     Category categoria,
                                                                     List<RemapeamentoDestinoIfoodDto> destinos)
        {
            // A category without items gives empty pairings and an empty item list.
            List<CategoryItem> itensIfood = categoria.items.ToListEmptyWhenNull();

            // O iFood guarda o código do destino na própria categoria (externalCode); sem ele, recorre à semelhança de nomes.
            RemapeamentoDestinoIfoodDto destinoSugerido = destinos.FirstOrDefault(x => x.Codigo == categoria.externalCode)
                                                        ?? MaisParecido(destinos, categoria.name, x => x.Descricao);

            // Pairing is computed against every destination, not only the suggested one, so each
            // item can list all places it matches. ToDictionary throws if two destinations share a
            // code, so destination codes must be unique across cardápios and menus.
            var sugestoesPorDestino = destinos.ToDictionary(
                destino => destino.Codigo,
                destino => Parear(itensIfood, destino.Itens.ToListEmptyWhenNull()));

            // Codigo holds the suggestion, or empty when no destination matched by code or by
            // name; CodigoAtual keeps iFood's current value so both can be shown side by side.
            return new RemapeamentoCategoriaIfoodDto
            {
                CatalogId = catalogo.CatalogId,
                CategoryId = categoria.id,
                Contexto = DescricaoContexto(catalogo.Contexto),
                Nome = categoria.name,
                Modelo = HelperString.ToStringEmptyWhenNull(categoria.template),
                CodigoAtual = HelperString.ToStringEmptyWhenNull(categoria.externalCode),
                Codigo = HelperObject.IsNull(destinoSugerido) ? string.Empty : destinoSugerido.Codigo,
                Itens = itensIfood.Select(item => MontarItem(item, destinos, destinoSugerido, sugestoesPorDestino)).ToList()
            };
        }

        /// <summary>
        /// Builds the mapping row for one iFood item from the pairings already computed per
        /// destination.
        /// </summary>
        private static RemapeamentoItemIfoodDto MontarItem(CategoryItem item,
                                                           List<RemapeamentoDestinoIfoodDto> destinos,
                                                           RemapeamentoDestinoIfoodDto destinoSugerido,
                                                           Dictionary<string, Dictionary<string, RemapeamentoOpcaoIfoodDto>> sugestoesPorDestino)
        {
            // Um item pode existir em mais de um cardápio ou menu, então ele pode ser sugerido em mais de um lugar.
            List<RemapeamentoSugestaoIfoodDto> sugestoes = destinos
                .Where(destino => sugestoesPorDestino[destino.Codigo].ContainsKey(item.productId))
                .Select(destino => new RemapeamentoSugestaoIfoodDto
                {
                    CodigoDestino = destino.Codigo,
                    CodigoItem = sugestoesPorDestino[destino.Codigo][item.productId].Codigo
                })
                .ToList();

            // The chosen pairing is taken only from the suggested destination; when there is none,
            // or the item found no partner there, CodigoItem and CodigoProduto stay empty even
            // though Sugestoes may list matches in other destinations.
            RemapeamentoOpcaoIfoodDto opcaoSugerida = HelperObject.IsNotNull(destinoSugerido) && sugestoesPorDestino[destinoSugerido.Codigo].ContainsKey(item.productId)
                ? sugestoesPorDestino[destinoSugerido.Codigo][item.productId]
                : null;

            // Price falls back to zero when iFood sends none, and Pausado is true only for the
            // status "UNAVAILABLE". Menu copies the suggested destination's flag. Complementos
            // lists option product ids from all groups, each once even if it appears in several
            // groups.
            return new RemapeamentoItemIfoodDto
            {
                ProductId = item.productId,
                Nome = item.name,
                Preco = HelperObject.IsNull(item.price) ? decimal.Zero : item.price.value,
                Pausado = item.status == "UNAVAILABLE",
                CodigoAtual = HelperString.ToStringEmptyWhenNull(item.externalCode),
                CodigoItem = HelperObject.IsNull(opcaoSugerida) ? string.Empty : opcaoSugerida.Codigo,
                CodigoProduto = HelperObject.IsNull(opcaoSugerida) ? string.Empty : opcaoSugerida.CodigoProduto,
                Menu = HelperObject.IsNotNull(destinoSugerido) && destinoSugerido.Menu,
                Sugestoes = sugestoes,
                Grupos = item.optionGroups.ToListEmptyWhenNull().Select(grupo => grupo.name).ToList(),
                Complementos = item.optionGroups.ToListEmptyWhenNull()
                    .SelectMany(grupo => grupo.options.ToListEmptyWhenNull())
                    .Select(opcao => opcao.productId).Distinct().ToList()
            };
        }

        /// <summary>
        /// Pareamento guloso por maior semelhança entre itens do iFood e opções do Zenrizo, devolvendo quais itens
        /// do iFood existem no destino e o que cada um viraria. Dois itens diferentes nunca são pareados na mesma opção.
        /// </summary>
        private static Dictionary<string, RemapeamentoOpcaoIfoodDto> Parear(List<CategoryItem> itensIfood, List<RemapeamentoOpcaoIfoodDto> itensSistema)
        {
            // Maps an iFood productId to the system option chosen for it.
            var pareados = new Dictionary<string, RemapeamentoOpcaoIfoodDto>();
            // Every iFood item is scored against every system option. A matching external code
            // scores 2, above the maximum Dice value of 1, so code matches are always taken before
            // name matches. Pairs scoring below 0.5 are dropped before sorting.
            var candidatos = itensIfood
                .SelectMany(item => itensSistema.Select(opcao => new { ItemId = item.productId, Opcao = opcao, Similaridade = opcao.Codigo == item.externalCode ? 2 : Similaridade(item.name, opcao.Descricao) }))
                .Where(x => x.Similaridade >= SimilaridadeMinima)
                .OrderByDescending(x => x.Similaridade);

            // Records options already taken so that no option is handed to two iFood items.
            var opcoesUsadas = new HashSet<string>();
            // Walking candidates from best to worst makes the pairing greedy, and the stable sort
            // keeps item-then-option order on ties. Example: items A and B both score 0.8 against
            // option X and B scores 0.6 against Y; A takes X first, B's pair with X is skipped,
            // then B gets Y.
            foreach (var candidato in candidatos)
            {
                if (pareados.ContainsKey(candidato.ItemId) || opcoesUsadas.Contains(candidato.Opcao.Codigo))
                {
                    continue;
                }

                pareados.Add(candidato.ItemId, candidato.Opcao);
                opcoesUsadas.Add(candidato.Opcao.Codigo);
            }

            // iFood items with no candidate at or above the cutoff are absent, which is how
            // MontarItem tells that an item has no match in a destination.
            return pareados;
        }

        /// <summary>
        /// O iFood não diz qual opção é o adicional de um item, só quais opções existem. Cruza os adicionais que cada
        /// destino usa com as opções que o iFood manda para cada item: a interseção é o adicional sugerido.
        /// </summary>
        private static Dictionary<string, HashSet<string>> AdicionaisSugeridosPorItem(List<RemapeamentoCategoriaIfoodDto> categorias, List<RemapeamentoDestinoIfoodDto> destinos)
        {
            // Indexes every system item option by code; if a code appears under more than one
            // destination, the first one is kept.
            var opcoesPorCodigo = destinos
                .SelectMany(destino => destino.Itens)
                .GroupBy(opcao => opcao.Codigo)
                .ToDictionary(x => x.Key, x => x.First());

            var adicionaisPorItem = new Dictionary<string, HashSet<string>>();
            // Only iFood items that were paired with a system item contribute, and the paired
            // item's add-ons become candidates for that iFood item's options.
            foreach (RemapeamentoItemIfoodDto item in categorias.SelectMany(categoria => categoria.Itens))
            {
                RemapeamentoOpcaoIfoodDto opcao;
                if (string.IsNullOrEmpty(item.CodigoItem) || !opcoesPorCodigo.TryGetValue(item.CodigoItem, out opcao))
                {
                    continue;
                }

                HashSet<string> adicionais;
                if (!adicionaisPorItem.TryGetValue(item.ProductId, out adicionais))
                {
                    // The same productId can appear in several categories or catalogs, so its set
                    // accumulates the add-ons of every system item it was paired with.
                    adicionaisPorItem[item.ProductId] = adicionais = new HashSet<string>();
                }

                adicionais.UnionWith(opcao.Adicionais);
            }

            return adicionaisPorItem;
        }

        /// <summary>
        /// Produces one complement row per distinct iFood option product, however many items or
        /// groups use it, sorted by name.
        /// </summary>
        private static List<RemapeamentoComplementoIfoodDto> MontarComplementos(CardapioIfood cardapioIfood,
                                                                                List<RemapeamentoOpcaoIfoodDto> opcoesComplemento,
                                                                                Dictionary<string, HashSet<string>> adicionaisPorItem)
        {
            // Flattens every option of every group of every item in all catalogs, remembering
            // which item and group it came from, then groups the occurrences by the option's
            // productId.
            var ocorrencias = cardapioIfood.Catalogos
                .SelectMany(catalogo => catalogo.Categorias)
                .SelectMany(categoria => categoria.items.ToListEmptyWhenNull())
                .SelectMany(item => item.optionGroups.ToListEmptyWhenNull()
                    .SelectMany(grupo => grupo.options.ToListEmptyWhenNull()
                        .Select(opcao => new { ItemId = item.productId, Grupo = grupo.name, Opcao = opcao })))
                .GroupBy(x => x.Opcao.productId);

            return ocorrencias.Select(ocorrencia =>
            {
                // Name and external code are taken from the first occurrence only.
                CategoryItemOptions opcao = ocorrencia.First().Opcao;
                // The highest price among occurrences is used, with a missing price counting as
                // zero. With occurrences priced 0, 3.50 and 4.00, the complement counts as 4.00
                // and can therefore only be matched to product options.
                decimal preco = ocorrencia.Max(x => HelperObject.IsNull(x.Opcao.price) ? decimal.Zero : x.Opcao.price.value);

                // Um complemento com preço só é pareado com um produto, que tem preço no sistema; observações não.
                var candidatas = opcoesComplemento.Where(x => preco == decimal.Zero || x.Tipo == TipoComplementoIfood.ProdutoItem).ToList();

                // Os adicionais dos itens do sistema pareados com os itens que usam esta opção têm preferência sobre a semelhança sozinha.
                var adicionaisDosItens = new HashSet<string>(ocorrencia.Select(x => x.ItemId)
                    .Where(adicionaisPorItem.ContainsKey)
                    .SelectMany(itemId => adicionaisPorItem[itemId]));

                // Suggestion order: exact external code among the candidates, then the most
                // similar name among add-ons of the system items paired with the items using this
                // option, then the most similar name among all candidates. Each later step runs
                // only when the earlier ones found nothing at or above 0.5.
                RemapeamentoOpcaoIfoodDto sugerida = candidatas.FirstOrDefault(x => x.Codigo == opcao.externalCode)
                                                 ?? MaisParecido(candidatas.Where(x => adicionaisDosItens.Contains(x.Codigo)), opcao.name, x => x.Descricao)
                                                 ?? MaisParecido(candidatas, opcao.name, x => x.Descricao);

                // Without a suggestion the code is empty and the type defaults to ProdutoItem.
                // Itens counts distinct iFood items that use the option, not its occurrences.
                return new RemapeamentoComplementoIfoodDto
                {
                    ProductId = ocorrencia.Key,
                    Nome = opcao.name,
                    Preco = preco,
                    CodigoAtual = HelperString.ToStringEmptyWhenNull(opcao.externalCode),
                    Codigo = HelperObject.IsNull(sugerida) ? string.Empty : sugerida.Codigo,
                    Tipo = HelperObject.IsNull(sugerida) ? TipoComplementoIfood.ProdutoItem : sugerida.Tipo,
                    Grupos = ocorrencia.Select(x => x.Grupo).Distinct().ToList(),
                    Itens = ocorrencia.Select(x => x.ItemId).Distinct().Count()
                };
            })
            .OrderBy(x => x.Nome)
            .ToList();
        }

        /// <summary>
        /// Resumo de um item do cardápio: produto referenciado, observações e adicionais com o mínimo e o máximo do grupo.
        /// </summary>
        public static ResumoRemapeamentoIfoodDto ResumirItemCardapio(Cardapio cardapio, ItemCardapio item)
        {
            // Starts from the referenced product's summary; the title is the item's screen text
            // and the type names the cardápio.
            ResumoRemapeamentoIfoodDto resumo = ResumirProduto(item.ProdutoServicoEmpresa, item.DescricaoTela, $"Item do cardápio {cardapio.Descricao}");
            resumo.Observacoes = item.Observacoes.ToListEmptyWhenNull();

            // A cardápio item has one implicit add-on group whose minimum and maximum come from
            // the item itself; with no add-ons, Grupos is not assigned here.
            var adicionais = item.Adicionais.ToListEmptyWhenNull();
            if (adicionais.Any())
            {
                resumo.Grupos = new List<ResumoGrupoRemapeamentoIfoodDto>
                {
                    new ResumoGrupoRemapeamentoIfoodDto
                    {
                        // Fixed label, since cardápio add-ons belong to no named group.
                        Nome = "Adicionais",
                        Minimo = item.MinimoAdicional,
                        Maximo = item.MaximoAdicional,
                        Opcoes = adicionais.Select(adicional => DescreverAdicional(adicional.DescricaoTela, adicional.ProdutoServicoEmpresa)).ToList()
                    }
                };
            }

            return resumo;
        }

        /// <summary>Resumo de um item do menu, com os seus grupos visíveis.</summary>
        public static ResumoRemapeamentoIfoodDto ResumirItemMenu(MenuRapido menu, ItemMenuRapido item)
        {
            // Hidden groups are left out. A group without GrupoMenu is labelled "Grupo". Only
            // groups whose GrupoMenu is of type Predefinicao list their selected presets; every
            // other group lists its add-ons with prices.
            ResumoRemapeamentoIfoodDto resumo = ResumirProduto(item.ProdutoServicoEmpresa, item.DescricaoTela, $"Item do menu {menu.Descricao}");
            resumo.Grupos = item.GruposMenu.ToListEmptyWhenNull()
                .Where(grupo => grupo.Visivel)
                .Select(grupo => new ResumoGrupoRemapeamentoIfoodDto
                {
                    Nome = HelperObject.IsNull(grupo.GrupoMenu) ? "Grupo" : grupo.GrupoMenu.Descricao,
                    Minimo = grupo.QuantidadeMinima,
                    Maximo = grupo.QuantidadeMaxima,
                    Opcoes = HelperObject.IsNotNull(grupo.GrupoMenu) && grupo.GrupoMenu.TipoGrupo == TipoGrupoMenu.Predefinicao
                        ? grupo.PredefinicoesSelecionadas.ToListEmptyWhenNull()
                        : grupo.Adicionais.ToListEmptyWhenNull().Select(adicional => DescreverAdicional(adicional.DescricaoTela, adicional.ProdutoServicoEmpresa)).ToList()
                })
                .ToList();
            return resumo;
        }

        public static ResumoRemapeamentoIfoodDto ResumirAdicional(ProdutoServicoEmpresa produtoEmpresa, IEnumerable<string> usadoEm)
        {
            // The title is the product's description, or empty when the product has no
            // ProdutoServico; the type is the fixed text "Adicional".
            ResumoRemapeamentoIfoodDto resumo = ResumirProduto(produtoEmpresa, HelperObject.IsNull(produtoEmpresa.ProdutoServico) ? string.Empty : produtoEmpresa.ProdutoServico.Descricao, "Adicional");
            // Null usage becomes an empty list.
            resumo.UsadoEm = usadoEm.ToListEmptyWhenNull();
            return resumo;
        }

        public static ResumoRemapeamentoIfoodDto ResumirTexto(string titulo, string tipo, IEnumerable<string> usadoEm)
        {
            // Only title, type and usage are filled; no product data is looked up.
            return new ResumoRemapeamentoIfoodDto { Titulo = titulo, Tipo = tipo, UsadoEm = usadoEm.ToListEmptyWhenNull() };
        }

        /// <summary>Dados do produto referenciado no catálogo do restaurante — descrição, código interno e preço com promoção.</summary>
        private static ResumoRemapeamentoIfoodDto ResumirProduto(ProdutoServicoEmpresa produtoEmpresa, string titulo, string tipo)
        {
            // Title and type are set before the checks, so a summary without a product still
            // carries them, and Produto is set to true only past the checks.
            var resumo = new ResumoRemapeamentoIfoodDto { Titulo = titulo, Tipo = tipo };
            if (HelperObject.IsNull(produtoEmpresa) || HelperObject.IsNull(produtoEmpresa.ProdutoServico))
            {
                return resumo;
            }

            ProdutoServico produtoServico = produtoEmpresa.ProdutoServico;
            // The converted value is treated as possibly null; in that case the barcode is empty
            // and no image is attached.
            Produto produto = HelperObject.To<Produto>(produtoServico);
            resumo.Produto = true;
            resumo.Descricao = HelperString.ToStringEmptyWhenNull(produtoServico.Descricao);
            resumo.CodigoInterno = HelperString.ToStringEmptyWhenNull(produtoServico.CodigoInterno);
            resumo.Caracteristica = HelperString.ToStringEmptyWhenNull(produtoServico.Caracteristica);
            // Unit symbol, or empty when no unit of measure is set.
            resumo.Unidade = HelperObject.IsNull(produtoServico.UnidadeMedida) ? string.Empty : produtoServico.UnidadeMedida.Sigla;
            resumo.Ativo = produtoServico.Ativo;
            // The production area shown is the description of the product's printer, or empty when
            // none is set.
            resumo.AmbienteProducao = HelperObject.IsNull(produtoEmpresa.Impressora) ? string.Empty : produtoEmpresa.Impressora.Descricao;
            resumo.CodigoBarras = HelperObject.IsNull(produto) ? string.Empty : HelperString.ToStringEmptyWhenNull(produto.CodigoBarras);
            resumo.Imagem = ObterImagem(produto);
            if (HelperObject.IsNotNull(produtoEmpresa.Preco))
            {
                // Price fields are filled only when the product has price data.
                resumo.Preco = produtoEmpresa.Preco.PrecoVendaVigente;

                // Com promoção vigente o vigente já é o desconto; o preço da tabela entra como referência.
                if (produtoEmpresa.Preco.IsPrecoVendaPromocional() && produtoEmpresa.Preco.PrecoVendaTabelaPrecos > produtoEmpresa.Preco.PrecoVendaVigente)
                {
                    // Example: table price 30.00 and promotional current price 25.00 give Preco
                    // 25.00 and PrecoSemPromocao 30.00. A promotion whose table price is not
                    // higher leaves PrecoSemPromocao unset.
                    resumo.PrecoSemPromocao = produtoEmpresa.Preco.PrecoVendaTabelaPrecos;
                }
            }

            return resumo;
        }

        /// <summary>A imagem do produto é guardada comprimida; se a descompressão falhar, o resumo fica sem imagem.</summary>
        private static byte[] ObterImagem(Produto produto)
        {
            // A missing or zero-length image returns null without attempting decompression.
            if (HelperObject.IsNull(produto) || HelperObject.IsNull(produto.Imagem) || produto.Imagem.Length == 0)
            {
                return null;
            }

            try
            {
                return HelperImage.Decompress(produto.Imagem);
            }
            catch (Exception)
            {
                // Any exception raised by decompression is swallowed and yields null.
                return null;
            }
        }

        private static string DescreverAdicional(string descricao, ProdutoServicoEmpresa produtoEmpresa)
        {
            // Appends the current sale price in pt-BR format: add-on "Bacon" at 4.5 becomes "Bacon
            // · R$ 4,50", and 1234.5 shows as "1.234,50". Without price data, only the description
            // is returned.
            return HelperObject.IsNotNull(produtoEmpresa) && HelperObject.IsNotNull(produtoEmpresa.Preco)
                ? string.Format(Cultura, "{0} · R$ {1:N2}", descricao, produtoEmpresa.Preco.PrecoVendaVigente)
                : descricao;
        }

        private static string DescricaoContexto(string contexto)
        {
            // Turns iFood catalog contexts into readable labels; unknown contexts pass through
            // unchanged and null becomes empty.
            switch (contexto)
            {
                case "DEFAULT": return "Delivery";
                case "INDOOR": return "Consumo no local";
                case "PICKUP": return "Retirada";
                default: return HelperString.ToStringEmptyWhenNull(contexto);
            }
        }

        /// <summary>
        /// The pt-BR culture used by DescreverAdicional for price text.
        /// </summary>
        private static readonly CultureInfo Cultura = new CultureInfo("pt-BR");

        #region Semelhança entre produtos

        /// <summary>
        /// Returns the option whose description best matches the name, or null when none reaches
        /// 0.5. Because the sort is stable, ties go to the earliest option in the input order.
        /// </summary>
        private static T MaisParecido<T>(IEnumerable<T> opcoes, string nome, Func<T, string> descricao) where T : class
        {
            return opcoes.Select(opcao => new { Opcao = opcao, Similaridade = Similaridade(nome, descricao(opcao)) })
                         .Where(x => x.Similaridade >= SimilaridadeMinima)
                         .OrderByDescending(x => x.Similaridade)
                         .Select(x => x.Opcao)
                         .FirstOrDefault();
        }

        /// <summary>Coeficiente de Dice sobre bigramas das palavras, sem acentos e em minúsculas.</summary>
        private static double Similaridade(string texto, string outroTexto)
        {
            // Score runs from 0 (nothing shared) to 1 (same bigrams).
            List<string> bigramas = Bigramas(texto);
            List<string> outrosBigramas = Bigramas(outroTexto);
            // Text with no word of at least two letters or digits has no bigrams and scores 0, so
            // it can never pass the cutoff by name.
            if (!bigramas.Any() || !outrosBigramas.Any())
            {
                return 0;
            }

            // Each shared bigram is removed from this copy, so a repeated bigram counts only as
            // often as it occurs in both texts.
            var restantes = new List<string>(outrosBigramas);
            var comuns = 0;
            foreach (string bigrama in bigramas)
            {
                int indice = restantes.IndexOf(bigrama);
                if (indice >= 0)
                {
                    comuns++;
                    restantes.RemoveAt(indice);
                }
            }

            // Example: "pizza" gives pi, iz, zz, za and "piza" gives pi, iz, za; three are shared,
            // so the score is 2·3 / (4+3) ≈ 0.86.
            return (2.0 * comuns) / (bigramas.Count + outrosBigramas.Count);
        }

        private static List<string> Bigramas(string texto)
        {
            // Accents are removed and text is lowercased, then split on any run of characters
            // outside a–z and 0–9. Empty and single-character pieces are dropped. Each word gives
            // its overlapping pairs, and pairs never span two words, so "X-Burger" yields bu, ur,
            // rg, ge, er.
            return Regex.Split(HelperString.RemoverAcentos(texto, false).ToLowerInvariant(), "[^a-z0-9]+")
                .Where(x => x.Length > 1)
                .SelectMany(palavra => Enumerable.Range(0, palavra.Length - 1).Select(i => palavra.Substring(i, 2)))
                .ToList();
        }

        #endregion
    }
}
