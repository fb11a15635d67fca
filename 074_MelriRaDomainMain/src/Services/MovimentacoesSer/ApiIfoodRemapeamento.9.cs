/*
 * Walks every category of every catalog in an iFood menu and, for each category and product the
 * caller has mapped, updates the option groups of the matching local product. For each option
 * group it decides whether the group has mapped options, then updates either the menu or the
 * product version of that group, depending on the mapped item's flag. A true result increments
 * resultado.Grupos and records an entry in historico. A failure in one group is caught and added
 * to resultado.Erros, so the remaining groups still run.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Dto.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodRemapeamento
    {
        public async Task RemapearCategorias(
            CardapioIfood cardapio,
            List<RemapeamentoCategoriaIfoodDto> categoriasMapeadas,
            List<RemapeamentoComplementoIfoodDto> complementos,
            ResultadoRemapeamentoIfoodDto resultado,
            IfoodRemapeamento historico)
        {
            foreach (var catalogo in cardapio.Catalogos)
                foreach (var categoria in catalogo.Categorias)
                {
                    // Categories with no mapping are skipped entirely; if several mappings share a
                    // CategoryId, only the first is used.
                    var categoriaMapeada = categoriasMapeadas.FirstOrDefault(x => x.CategoryId == categoria.id);
                    if (HelperObject.IsNull(categoriaMapeada))
                        continue;

                    foreach (var item in HelperIEnumerable.ToListEmptyWhenNull(categoria.items))
                    {
                        // Only a mapping that is not paused and has a non-empty CodigoProduto
                        // qualifies, so a paused or code-less item leaves its groups untouched.
                        var itemMapeado = HelperIEnumerable.ToListEmptyWhenNull(categoriaMapeada.Itens).FirstOrDefault(x =>
                            x.ProductId == item.productId &&
                            !x.Pausar &&
                            !string.IsNullOrEmpty(x.CodigoProduto));

                        if (HelperObject.IsNull(itemMapeado))
                            continue;

                        // Parsed once per item and reused for every option group of that item.
                        var productId = HelperObjectId.TryParseReferencia(itemMapeado.CodigoProduto);
                        foreach (var grupoId in HelperIEnumerable.ToListEmptyWhenNull(item.optionGroups))
                        {
                            // True if any option has a price above zero or matches a complement of
                            // type Padrao; for example, options priced 0 and 0 with one Padrao
                            // complement match still give true.
                            var possuiOpcoesMapeadas = HelperIEnumerable
                                .ToListEmptyWhenNull(grupoId.options)
                                .Any(opcao =>
                                    (HelperObject.IsNotNull(opcao.price) && opcao.price.value > 0) ||
                                    complementos.Any(x => x.ProductId == opcao.productId && x.Tipo == TipoComplementoIfood.Padrao));

                            try
                            {
                                // Each update is awaited before the next group starts, so groups
                                // are processed one at a time, in order.
                                var temp = itemMapeado.Menu
                                    ? await AtualizarGrupoOpcoesMenu(productId, grupoId.id, possuiOpcoesMapeadas)
                                    : await AtualizarGrupoOpcoesProduto(productId, grupoId.id, possuiOpcoesMapeadas);

                                if (temp)
                                {
                                    resultado.Grupos++;
                                    historico.Registrar(
                                        itemMapeado.Menu ? TipoAlteracaoRemapeamentoIfood.GrupoComplementoMenu : TipoAlteracaoRemapeamentoIfood.GrupoComplementoProduto,
                                        $"{grupoId.name} ({item.name})",
                                        null,
                                        null,
                                        null,
                                        itemMapeado.CodigoProduto,
                                        grupoId.id,
                                        null);
                                }
                            }
                            catch (Exception erro)
                            {
                                // Prefixing the group and item names lets each collected error be
                                // traced to the group that failed.
                                resultado.Erros.Add($"Grupo {grupoId.name} ({item.name}): {erro.Message}");
                            }
                        }
                    }
                }
        }
    }
}
