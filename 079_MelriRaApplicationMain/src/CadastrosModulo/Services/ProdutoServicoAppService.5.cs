/*
 * Serves company-level product and service records to callers: it applies a price change and
 * returns the results as DTOs, finds records by an identifier for movements or stock counts,
 * validates identifiers, and builds DTOs for scale files, query terminals and label files. Records
 * are read through repository readers and mapped to DTOs by projection classes. The scale and
 * label methods are iterators, so their queries run only when the caller enumerates the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Grupos;
using MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class ProdutoServicoAppService : IProdutoServicoAppService
    {
        /// <summary>
        /// Loads the requested records and sets a price change on each record's Preco, built from
        /// the filter plus a base value. It then projects each record to a DTO.
        /// </summary>
        public async Task<IEnumerable<ProdutoServicoEmpresaDto>> CalcularPrecoPorProdutoEmpresa(string[] idProdutoServicoEmpresa, FiltroAlteracaoDto filtroAlteracaoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(filtroAlteracaoDto, "filtroAlteracaoDto");
            // ObjectId.Parse throws on any id that is not a valid ObjectId string, so one bad id
            // fails the whole call.
            var listaProduto = this._produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, idProdutoServicoEmpresa.Select(ObjectId.Parse), usuarioIdentity);

            foreach (var produtoServicoEmpresa in listaProduto)
            {
                produtoServicoEmpresa.ToDo<IProdutoServicoEmpresa>(x =>
                {
                    // The base is PrecoUltimaCompra when Percentual.Custo is true, otherwise
                    // ValorCustoMedio. It falls back to 0 when the record is not a ProdutoEmpresa
                    // or the value is null. Example: Custo true and a last purchase price of 10
                    // give a base of 10, and a service record gives 0.
                    x.Preco.SetarAlteracaoPreco(
                        AlteracaoProjection.Morfar(filtroAlteracaoDto, x.Preco, filtroAlteracaoDto.Percentual.Custo ? x.To<ProdutoEmpresa>()?.PrecoUltimaCompra ?? 0 : x.To<ProdutoEmpresa>()?.ValorCustoMedio ?? 0));
                });
            }

            var listaRetorno = new List<ProdutoServicoEmpresaDto>();

            foreach (var produtoServicoEmpresa in listaProduto)
            {
                var produtoServicoEmpresaDtoRetorno = ProdutoServicoEmpresaProjection.ProjectedAsDto(produtoServicoEmpresa);
                // Each DTO goes through AtualizarDtoSync before it is added, so the caller gets
                // the adjusted form.
                this.AtualizarDtoSync(produtoServicoEmpresaDtoRetorno, usuarioIdentity);
                listaRetorno.Add(produtoServicoEmpresaDtoRetorno);
            }

            // The list is already complete at this point; StartNew only wraps it in a Task.
            return await Task.Factory.StartNew(() => listaRetorno);
        }

        public ProdutoServicoEmpresaDto ObterProdutoServicoEmpresaPorIdentificador(string informacao, IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                // A page size of 2 is enough to tell a unique match from an ambiguous one without
                // fetching every hit.
                var page = this._produtoServicoEmpresaRepositoryRead.FindParaMovimentacao(informacao, usuarioIdentity.IdEmpresa, 1, 2);

                // No match, or two matches, gives the null-object DTO. The identifier must resolve
                // to exactly one record.
                if (!page.Lista.Any() || page.Lista.Count() > 1) return new ProdutoServicoEmpresaDtoNull();

                var produtoServicoEmpresa = page.Lista.FirstOrDefault();

                var retorno = ProdutoServicoEmpresaProjection.ProjectedAsDto(produtoServicoEmpresa);

                // For fuel, only active tanks are attached, and the composition stock fields are
                // left as projected.
                if (retorno.ProdutoServico.Tipo == TipoProdutoServico.Combustivel)
                {
                    var tanques = this._tanqueRepositoryRead.ObterPorCombustivel(produtoServicoEmpresa.Id);

                    retorno.Tanques = TanqueProjection
                        .ProjectedAsCollectionTanqueCombustivelDto(tanques.Where(x => x.Ativo)).ToListEmptyWhenNull();

                    return retorno;
                }

                if (retorno.ProdutoServico.Tipo == TipoProdutoServico.Composicao)
                {
                    // An empty component list is passed, and the repository's assembly figures
                    // fill the two composition stock quantities.
                    var composicaoMontagem = this._produtoServicoEmpresaRepositoryRead.ObterComposicaoMontagem(produtoServicoEmpresa.Id.ToString(), Enumerable.Empty<ComponenteBase>());
                    retorno.ProdutoEmpresa.Estoque.QuantidadeDisponivelParaVenderComposicao = composicaoMontagem.QuantidadeDisponivelParaVender;
                    retorno.ProdutoEmpresa.Estoque.QuantidadeParaMontarComposicao = composicaoMontagem.QuantidadeDisponivelParaMontar;
                    return retorno;
                }

                return retorno;
            }
            catch (Exception)
            {
                // Any exception in the lookup also yields the null-object DTO. Callers therefore
                // test for ProdutoServicoEmpresaDtoNull instead of catching.
                return new ProdutoServicoEmpresaDtoNull();
            }
        }

        public IEnumerable<ProdutoServicoEmpresaDto> ObterProdutoServicoEmpresaPorIdentificadorParaConferenciaEstoque(string informacao, IUsuarioIdentity usuarioIdentity)
        {
            // Returns up to 50 matches from the first page, so several candidates can be listed
            // for a stock check.
            var page = this._produtoServicoEmpresaRepositoryRead.FindParaMovimentacao(informacao, usuarioIdentity.IdEmpresa, 1, 50);

            if (!page.Lista.Any())
            {
                // An empty list, never null, when nothing matches.
                return new List<ProdutoServicoEmpresaDto>();
            }

            return ProdutoServicoEmpresaProjection.ProjectedAsCollectionDto(page.Lista.ToList());
        }

        public void ValidarIdentificador(string idProdutoServico, string identificador)
        {
            // Delegates the check entirely to the repository reader. Any rejection comes from
            // there.
            this._produtoServicoEmpresaRepositoryRead.ValidarIdentificadores(idProdutoServico, identificador);
        }
        #region Gerador

        public IEnumerable<ProdutoServicoGeradorArquivoBalancaDto> ObterProdutoServicoEmpresaPesaveis(IUsuarioIdentity usuarioIdentity, string idTabelaPreco)
        {

            // Active weighable items, read with the given price table.
            var n = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.AtivoPesavel(), usuarioIdentity, idTabelaPreco);

            // Keeps only ProdutoEmpresa instances. Other record types are dropped.
            var listProdutos = n.OfType<ProdutoEmpresa>().ToListEmptyWhenNull();

            // With no products, the iterator ends without querying subgroups.
            if (!listProdutos.Any()) yield break;

            // All needed subgroups are fetched in one query, then matched to each product in
            // memory.
            var subGrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, listProdutos.Select(a => a.ProdutoServico.SubGrupoReferencia));

            foreach (var produtoServicoEmpresa in listProdutos)
            {
                var dto = ProdutoServicoEmpresaProjection.ProjectedAsProdutoServicoGeradorArquivoBalancaDto(produtoServicoEmpresa);

                dto.SubGrupo = SubGrupoProjection
                    .ProjectedAsDto(subGrupos.FirstOrDefault(a => a.Id == produtoServicoEmpresa.ProdutoServico.SubGrupoReferencia));

                yield return dto;
            }
        }

        public IEnumerable<ProdutoTerminalConsultaDto> ObterProdutoServicoEmpresaTerminalConsulta(IUsuarioIdentity usuarioIdentity, string idTabelaPreco)
        {
            // The repository builds the terminal data. This method only maps it and, unlike its
            // neighbours, is not lazy.
            var n = _produtoServicoEmpresaRepositoryRead.ObterProdutoTerminalConsulta(usuarioIdentity, idTabelaPreco);

            var retorno = ProdutoTerminalConsultaProjection.ProjectedAsCollectionDto(n);

            return retorno;
        }

        public IEnumerable<ProdutoServicoGeradorArquivoEtiquetaDto> ObterProdutoServicoEmpresaEtiquetas(IUsuarioIdentity usuarioIdentity, string idTabelaPreco)
        {
            var listProdutos = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoSpecifications.PorAtivoProduto(), usuarioIdentity, idTabelaPreco).OfType<ProdutoEmpresa>()
                .ToListEmptyWhenNull().ToList();

            // Only records whose ProdutoServico is a Produto get labels.
            var listProdutosFiltrado = listProdutos.Where(x => x.ProdutoServico is Produto).ToList();

            if (!listProdutosFiltrado.Any()) yield break;

            var subGrupos = _subGrupoRepositoryRead.GetIn(x => x.Id, listProdutosFiltrado.Select(a => a.ProdutoServico.SubGrupoReferencia));

            foreach (var produtoServicoEmpresa in listProdutosFiltrado)
            {
                var dto = ProdutoServicoEmpresaProjection.ProjectedAsProdutoServicoGeradorArquivoEtiquetaDto(produtoServicoEmpresa);

                // A product whose subgroup is not found gets an empty description instead of null.
                dto.SubGrupoDescricao = subGrupos
                    .FirstOrDefault(a => a.Id == produtoServicoEmpresa.ProdutoServico.SubGrupoReferencia)?.Descricao.ToStringEmptyWhenNull() ?? string.Empty;

                yield return dto;
            }
        }

        #endregion
    }
}
