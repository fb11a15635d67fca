/*
 * Restores a stored iFood remapping entry by fetching the reference product's current catalogs
 * from the iFood API and flattening their categories. For each recorded change it finds the
 * matching category, item, product or option, then passes it with the previous code to the
 * Restaurar helper for that change type. Option group deletions instead remove local option group
 * rows from both the regular and the quick-menu repositories. A ResultadoRemapeamentoIfoodDto
 * tallying the processed changes is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Categories;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodRemapeamento
    {
        public async Task<ResultadoRemapeamentoIfoodDto> ProcessarAlteracoes(IfoodRemapeamento historico)
        {
            // Counters start at zero and are raised once per processed change; the ids are copied
            // as strings from the history entry.
            var resultado = new ResultadoRemapeamentoIfoodDto
            {
                RemapeamentoId = historico.Id.ToString(),
                AplicadoPor = historico.CriadoPor,
                ProdutoEmpresaReferencia = historico.ProdutoEmpresaReferencia.ToString(),
                Itens = 0,
                ItensPausados = 0,
                GruposOpcoes = 0,
                Erros = new List<string>()
            };
            var service = new ApiService();
            // A single API call is made per run, and every change below is resolved against this
            // one snapshot of the reference product.
            var produtoReferencia = await service.BuscarReferencia(historico.IdMatriz, historico.ProdutoEmpresaReferencia);

            // Each category is paired with its catalog id because a change identifies a category
            // by both CatalogId and CategoryId together.
            var categorias = produtoReferencia.Catalogs
                .SelectMany(catalogo => catalogo.Categories.Select(
                    categoria => new { CatalogId = catalogo.CatalogId, Categoria = categoria }))
                .ToList();

            foreach (var alteracao in historico.Alteracoes)
            {
                // All four lookups run for every change, whatever its type, and each yields null
                // through the ?. chain when an earlier step found nothing.
                var categoriaIfood = categorias.FirstOrDefault(
                    x => x.CatalogId == alteracao.CatalogId && x.Categoria.id == alteracao.CategoryId);

                var itemIfood = categoriaIfood?.Categoria.items.FirstOrDefault(
                    x => x.productId == alteracao.ProductId);

                var produtoIfood = categoriaIfood?.Categoria.products.FirstOrDefault(
                    x => x.id == alteracao.ProductId);

                // The option is the one inside the named option group whose productId equals the
                // change's ProductId.
                var opcaoIfood = itemIfood?.optionGroups.FirstOrDefault(
                    x => x.id == alteracao.OptionGroupId)?.options.FirstOrDefault(
                    x => x.productId == alteracao.ProductId);

                // Category, item and product changes count toward Itens, option changes toward
                // GruposOpcoes, and group deletions toward no counter; a type not listed here is
                // skipped without counting.
                switch (alteracao.TipoAlteracao)
                {
                    case EplTipoAlteracaoIfoodRemapeamento.AlterarCategoria:
                        await RestaurarCategoria(
                            alteracao.CatalogId,
                            categoriaIfood.Categoria,
                            alteracao.CodigoAnterior);
                        resultado.Itens++;
                        break;

                    case EplTipoAlteracaoIfoodRemapeamento.AlterarItem:
                        // When no previous status was recorded, the item's current iFood status is
                        // passed, so the status handed back matches what iFood already has.
                        await RestaurarItem(
                            alteracao.CategoryId,
                            itemIfood,
                            alteracao.CodigoAnterior,
                            alteracao.StatusAnterior ?? itemIfood.status);
                        resultado.Itens++;
                        break;

                    case EplTipoAlteracaoIfoodRemapeamento.AlterarProduto:
                        await RestaurarProduto(produtoIfood, alteracao.CodigoAnterior);
                        resultado.Itens++;
                        break;

                    case EplTipoAlteracaoIfoodRemapeamento.AlterarOpcao:
                        await RestaurarOpcao(
                            alteracao.OptionGroupId,
                            opcaoIfood,
                            alteracao.CodigoAnterior);
                        resultado.GruposOpcoes++;
                        break;

                    case EplTipoAlteracaoIfoodRemapeamento.ExcluirGrupoDeOpcoes:
                        var produtoGrupo = alteracao.ProdutoEmpresaReferencia;
                        var idGrupo = alteracao.OptionGroupId;
                        // The filter starts from All() and is narrowed first by product reference,
                        // then by the iFood group id, so only that product's copy of the group is
                        // deleted.
                        await this._ifoodOptionGroupRepository.DeleteAsync(
                            IfoodOptionGroupSpecifications.PorIdIfood(
                                IfoodOptionGroupSpecifications.PorProdutoEmpresaReferencia(
                                    EntityBaseSpecification<IfoodOptionGroup>.All(), produtoGrupo), idGrupo));
                        var produtoGrupoMenu = alteracao.ProdutoEmpresaReferencia;
                        var idGrupoMenu = alteracao.OptionGroupId;
                        // The same group is deleted from the quick-menu table with the same two
                        // filters.
                        await this._ifoodOptionGroupMenuRapidoRepository.DeleteAsync(
                            IfoodOptionGroupMenuRapidoSpecifications.PorIdIfood(
                                IfoodOptionGroupMenuRapidoSpecifications.PorProdutoEmpresaReferencia(
                                    EntityBaseSpecification<IfoodOptionGroupMenuRapido>.All(), produtoGrupoMenu), idGrupoMenu));
                        break;
                }
            }

            // The result is returned only after every change in the history has been handled.
            return resultado;
        }
    }
}
