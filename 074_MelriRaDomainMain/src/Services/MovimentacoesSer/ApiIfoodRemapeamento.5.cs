using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Infrastructure.Crosscutting.Dto.Compras;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodRemapeamento
    {
        /// <summary>
        /// Replays a recorded remapping in reverse, putting back each entry's previous identifier
        /// on the platform. Entries whose target is gone are listed in Erros and skipped, so one
        /// missing entry never stops the rest.
        /// </summary>
        public async Task<ResultadoRemapeamentoIfoodDto> Desfazer(IfoodRemapeamento historico)
        {
            var retorno = new ResultadoRemapeamentoIfoodDto() { Desfazimento = true };
            // The menu is read once before the loop, so lookups see the state from before this
            // undo, not identifiers patched by earlier iterations.
            var cardapio = await this.ObterCardapio();
            var categorias = cardapio.Catalogos.SelectMany(x => x.CategoryItems).ToList();

            // Newest first, so a later change that built on an earlier one is undone before it.
            // With history A then B, B is restored first, then A. A null list yields an empty
            // result.
            foreach (var alteracao in Enumerable.Reverse(historico.Alteracoes.ToListEmptyWhenNull()))
            {
                switch (alteracao.Tipo)
                {
                    // Menu group changes patch "/groupId" of the product rather than "/id", yet
                    // they count as groups, like the Grupo case.
                    case TipoAlteracaoRemapeamentoIfood.GrupoMenu:
                        // The previous value must be a string here; any other type makes the cast
                        // throw and aborts the whole undo.
                        var idGrupoMenu = (string)alteracao.ValorAnterior;
                        var produtoGrupoMenu = alteracao.ItemId.ToString();
                        if (!await ExecutarRemapeamento(retorno, string.Format("Grupo {0}", alteracao.Descricao), () => this.UpdatePatchProductGroupsMenu(produtoGrupoMenu, JsonPatchDocument.New(idGrupoMenu, OperationType.Replace, "/groupId"))))
                        {
                            // Inside a switch, continue moves to the next change and skips the
                            // counter, so only successful restores are counted.
                            continue;
                        }
                        retorno.GruposRemapeados++;
                        break;
                    case TipoAlteracaoRemapeamentoIfood.Categoria:
                        // Categories are matched across every catalog, so the first catalog
                        // holding that id wins.
                        var categoriaIfood = categorias.FirstOrDefault(x => x.id == alteracao.ItemId);
                        if (categoriaIfood == null)
                        {
                            retorno.Erros.Add(string.Format("Categoria {0}: não existe mais no iFood.", alteracao.Descricao));
                            continue;
                        }
                        if (!await ExecutarRemapeamento(retorno, string.Format("Categoria {0}", alteracao.Descricao), () => this.UpdatePatchCategory(categoriaIfood.id, JsonPatchDocument.New(alteracao.ValorAnterior, OperationType.Replace, "/id"))))
                        {
                            continue;
                        }
                        retorno.CategoriasRemapeadas++;
                        break;
                    case TipoAlteracaoRemapeamentoIfood.Grupo:
                        var idGrupo = (string)alteracao.ValorAnterior;
                        var produtoGrupo = alteracao.ItemId.ToString();
                        if (!await ExecutarRemapeamento(retorno, string.Format("Grupo {0}", alteracao.Descricao), () => this.UpdatePatchProductGroups(produtoGrupo, JsonPatchDocument.New(idGrupo, OperationType.Replace, "/id"))))
                        {
                            continue;
                        }
                        retorno.GruposRemapeados++;
                        break;
                    case TipoAlteracaoRemapeamentoIfood.Item:
                        // Items are looked up only inside the category recorded with the change,
                        // so an item moved to another category is reported as missing.
                        var itemIfood = categorias.Where(c => c.id == alteracao.IdCategoriaIfood)
                            .SelectMany(x => x.ItemsObject).FirstOrDefault(x => x.id == alteracao.ItemId);
                        if (itemIfood == null)
                        {
                            retorno.Erros.Add(string.Format("Item {0}: não existe mais nessa categoria do iFood.", alteracao.Descricao));
                            continue;
                        }
                        if (!await ExecutarRemapeamento(retorno, string.Format("Item {0}", alteracao.Descricao), () => this.UpdatePatchItems(itemIfood.id, JsonPatchDocument.New(alteracao.ValorAnterior, OperationType.Replace, "/id"))))
                        {
                            continue;
                        }
                        retorno.ItensRemapeados++;
                        break;
                    case TipoAlteracaoRemapeamentoIfood.Opcao:
                        // For options, IdCategoriaIfood holds the id of the option group, not of a
                        // category.
                        var opcaoIfood = ObterGruposOpcoes(cardapio).Where(x => x.id == alteracao.IdCategoriaIfood)
                            .SelectMany(x => x.Options).FirstOrDefault(x => x.id == alteracao.ItemId);
                        if (opcaoIfood == null)
                        {
                            retorno.Erros.Add(string.Format("Complemento {0}: não existe mais nesse grupo do iFood.", alteracao.Descricao));
                            continue;
                        }
                        if (!await ExecutarRemapeamento(retorno, string.Format("Complemento {0}", alteracao.Descricao), () => this.UpdatePatchOptions(opcaoIfood.id, JsonPatchDocument.New(alteracao.ValorAnterior, OperationType.Replace, "/id"))))
                        {
                            continue;
                        }
                        retorno.ComplementosRemapeados++;
                        break;
                    case TipoAlteracaoRemapeamentoIfood.Produto:
                        var produtoIfood = cardapio.Produtos.FirstOrDefault(x => x.productId == alteracao.ItemId);
                        if (produtoIfood == null)
                        {
                            retorno.Erros.Add(string.Format("Produto {0}: não existe mais no iFood.", alteracao.Descricao));
                            continue;
                        }
                        if (!await ExecutarRemapeamento(retorno, string.Format("Produto {0}", alteracao.Descricao), () => this.UpdatePatchProduct(produtoIfood.productId, JsonPatchDocument.New(alteracao.ValorAnterior, OperationType.Replace, "/productId"))))
                        {
                            continue;
                        }
                        retorno.ProdutosRemapeados++;
                        break;
                    // Unknown change kinds are skipped silently and leave no error entry.
                    default:
                        continue;
                }
            }
            return retorno;
        }
    }
}
