/*
 * Keeps a composite product's component history and its quick menus in line with an edit, and also
 * wraps DTO loading and updating in awaitable tasks. CompararComponentes compares the old and new
 * component lists of two Composicao instances by product reference and quantity. It logs each
 * difference as a removal or an addition. It then rewrites every item of the active quick menus
 * that points to the given product-company reference, dropping removed references and appending
 * added components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.ValueObjects;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CodigosAlfanumericos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Curvas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.CustosStandards;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Movimentacoes.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Subgupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Subgrupos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Tabelas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposNiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposNiveis.Services;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedidas;
using MelriRa.Domain.Main.Aggregates.ConfiguracoesAgg.ConfiguracaoSistemas;
using MelriRa.Domain.Main.Aggregates.SistemaAgg.ReferenciasEmpresas;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Domain.Main.Repositories;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MoreLinq;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class ProdutoServicoAppService :
        IProdutoServicoAppService,
        IAdicionarEmpresaAppService<ProdutoServicoEmpresaDto>,
        IAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>,
        IReferenciaEmpresaAppService<ProdutoServicoEmpresaDto>,
        IReferenciaAtualizarEmpresaAppService<ProdutoServicoEmpresaDto>
    {
        /// <summary>
        /// Both product arguments are the same product before and after editing.
        /// produtoEmpresaReferencia is parsed with HelperObjectId.TryParseReferencia and compared
        /// with each quick-menu item's ProdutoEmpresaReferencia. Logs and menu changes are handed
        /// to the write repositories.
        /// </summary>
        private void CompararComponentes(
            ProdutoServico produtoServicoBase,
            ProdutoServico produtoServicoAtualizar,
            string produtoEmpresaReferencia,
            IUsuarioIdentity usuarioIdentity)
        {
            // Only compositions have components, so if either side fails the Composicao check, no
            // log is written and no menu is touched.
            if (
                !HelperObject.IsExactlyObject<Composicao>(produtoServicoBase) ||
                !HelperObject.IsExactlyObject<Composicao>(produtoServicoAtualizar))
            {
                return;
            }

            // The key pairs reference with quantity, so a changed quantity appears on both sides.
            // For example, base A×2 and updated A×3 give removidos = [A×2] and adicionados =
            // [A×3]. ToList materialises the list because it is enumerated several times below.
            var removidos = HelperObject.To<Composicao>(produtoServicoBase).Componentes
                .ExceptBy(
                    HelperObject.To<Composicao>(produtoServicoAtualizar).Componentes,
                    c => new { c.ProdutoReferencia, c.Quantidade }).ToList();

            foreach (var removido in removidos)
            {
                // Each removal is logged against the base product's Id, with the removed quantity
                // and the current user's name.
                _logComponenteAlteradoRepositoryWrite.Add(LogComponenteAlterado.Criar()
                    .ComTipoAcaoLogComponenteAlterado(Infrastructure.Crosscutting.Enum.TipoAcaoLogComponenteAlterado.Remocao)
                    .ComComposicaoReferencia(produtoServicoBase.Id)
                    .ComComponenteReferencia(removido.ProdutoReferencia)
                    .ComQuantidade(removido.Quantidade)
                    .ComNomeUsuario(usuarioIdentity.NomeUsuario)
                    .Build());
            }

            var adicionados = HelperObject.To<Composicao>(produtoServicoAtualizar).Componentes
                .ExceptBy(
                    HelperObject.To<Composicao>(produtoServicoBase).Componentes,
                    c => new { c.ProdutoReferencia, c.Quantidade }).ToList();

            foreach (var adicionado in adicionados)
            {
                // Additions use the same log shape, with the quantity taken from the updated
                // composition.
                _logComponenteAlteradoRepositoryWrite.Add(LogComponenteAlterado.Criar()
                    .ComTipoAcaoLogComponenteAlterado(Infrastructure.Crosscutting.Enum.TipoAcaoLogComponenteAlterado.Adicao)
                    .ComComposicaoReferencia(produtoServicoBase.Id)
                    .ComComponenteReferencia(adicionado.ProdutoReferencia)
                    .ComQuantidade(adicionado.Quantidade)
                    .ComNomeUsuario(usuarioIdentity.NomeUsuario)
                    .Build());
            }

            // Menus are loaded and rewritten only when at least one component was removed.
            if (removidos.Any())
            {
                var menusRapidos = _menuRepositoryRead.Find(EntitySpecification<MenuRapido>.Ativo())
                    .Where(menuRapido => menuRapido.ItensMenuRapido.Any(
                        x =>
                            x.ProdutoEmpresaReferencia.Equals(
                                HelperObjectId.TryParseReferencia(produtoEmpresaReferencia))))
                    .ToList();

                foreach (var item in menusRapidos)
                {
                    foreach (
                        var itemMenu in
                            item.ItensMenuRapido.Where(
                                x =>
                                    x.ProdutoEmpresaReferencia.Equals(
                                        HelperObjectId.TryParseReferencia(produtoEmpresaReferencia))))
                    {
                        // This drops every menu component whose product reference matches any
                        // removed one, whatever its quantity. In the A×2→A×3 example, the old A
                        // entry leaves here and the new A×3 is appended in the addition pass, so
                        // removals must run first.
                        var componentes = new List<ComponenteBase>(itemMenu.Componentes
                            .Where(x => !removidos.Select(y => y.ProdutoReferencia).Contains(x.ProdutoReferencia)));
                        itemMenu.ComComponentes(componentes);
                    }
                }

                // All matching menus are updated in one call, even when an item held none of the
                // removed references and its list stayed the same.
                _menuRepositoryWrite.Update(menusRapidos);
            }

            // The addition pass reads the active menus again rather than reusing the list from the
            // removal pass.
            if (adicionados.Any())
            {
                var menusRapidos = _menuRepositoryRead.Find(EntitySpecification<MenuRapido>.Ativo())
                    .Where(
                        menuRapido =>
                            menuRapido.ItensMenuRapido.Any(
                                x =>
                                    x.ProdutoEmpresaReferencia.Equals(
                                        HelperObjectId.TryParseReferencia(produtoEmpresaReferencia))))
                    .ToList();

                foreach (var item in menusRapidos)
                {
                    foreach (
                        var itemMenu in
                            item.ItensMenuRapido.Where(
                                x => x.ProdutoEmpresaReferencia.Equals(HelperObjectId.TryParseReferencia(produtoEmpresaReferencia))))
                    {
                        // ToListEmptyWhenNull lets an item with no component list still receive
                        // the added components.
                        var componentes = itemMenu.Componentes.ToListEmptyWhenNull();

                        foreach (var componente in adicionados)
                        {
                            // Added components are created as non-optional, carrying the
                            // composition's description, its reference as a string and the new
                            // quantity.
                            componentes.Add(FluentFactory<ComponenteFactory>.Init()
                                .SetarProdutoDescricao(componente.ProdutoDescricao)
                                .SetarProdutoReferencia(componente.ProdutoReferencia.ToString())
                                .SetarQuantidade(componente.Quantidade)
                                .SetarOpcional(false)
                                .Criar());
                        }

                        itemMenu.ComComponentes(componentes);
                    }
                }

                // This persists every menu that has a matching item, after the new components have
                // been appended.
                _menuRepositoryWrite.Update(menusRapidos);
            }
        }

        /// <summary>
        /// Runs the synchronous list filling inside a task started with Task.Factory.StartNew, and
        /// returns a new DTO with its lists populated.
        /// </summary>
        public async Task<ProdutoServicoEmpresaDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            var tasks = await Task.Factory.StartNew(() =>
            {
                return ObterProdutoServicoEmpresaListasPreenchidas(new ProdutoServicoEmpresaDto(), usuarioIdentity);
            });

            return tasks;
        }

        /// <summary>
        /// AtualizarDtoSync runs synchronously on the caller's thread before anything is awaited.
        /// The task that follows only returns the same dto instance that was passed in.
        /// </summary>
        public async Task<ProdutoServicoEmpresaDto> AtualizarDto(IUsuarioIdentity usuarioIdentity,
            ProdutoServicoEmpresaDto dto)
        {
            AtualizarDtoSync(dto, usuarioIdentity);

            var tasks = await Task.Factory.StartNew(() =>
            {
                return dto;
            });

            return tasks;
        }
    }
}
