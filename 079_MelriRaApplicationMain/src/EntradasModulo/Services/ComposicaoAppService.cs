/*
 * Handles assembling and disassembling composite products. Each call reads a composition with its
 * components, moves its stock up or down, can record a physical-stock movement and recalculate
 * cost price, then reprojects the composition into its DTO. History queries read stock-quantity
 * records: positive quantities count as assemblies, negative ones as disassemblies, and outgoing
 * component quantities are totalled per stock for a period. A bulk operation recalculates cost
 * price for every active composition, then re-reads them all to build a sale-price formation
 * table. All methods share only the repositories and services injected through the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.EntradasModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.EntradasProjection.Composicoes;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Precos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Application.Main.EntradasModulo.Services
{
    /// <summary>
    /// Serves both the composition assembly screen and the generic company-update and active-search
    /// contracts, all centred on ComposicaoMontagemDto.
    /// </summary>
    public class ComposicaoAppService : IComposicaoAppService, IAtualizarEmpresaAppService<ComposicaoMontagemDto>, IPesquisaAtivosEmpresaAppService, IReferenciaAtualizarEmpresaAppService<ComposicaoMontagemDto>
    {
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IEstoqueRepositoryWrite _estoqueRepositoryWrite;
        private readonly IEstoqueQuantidadeRepositoryRead _estoqueQuantidadeRepositoryRead;
        private readonly IPrecoRepositoryPafWrite _precoRepositoryPafWrite;
        private readonly IAlteracaoPrecoAppService _alteracaoPrecoAppService;
        private readonly IPrecoRepositoryRead _precoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IEstoqueFisicoQuantidadeRepositoryWrite _estoqueFisicoQuantidadeRepositoryWrite;

        /// <summary>
        /// Only stores the injected dependencies; nothing is validated here, so a missing
        /// registration surfaces later as a failure inside whichever method uses it.
        /// </summary>
        public ComposicaoAppService(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IEstoqueRepositoryWrite estoqueRepositoryWrite, IPrecoRepositoryPafWrite precoRepositoryPafWrite, IEstoqueQuantidadeRepositoryRead estoqueQuantidadeRepositoryRead, IAlteracaoPrecoAppService alteracaoPrecoAppService, IPrecoRepositoryRead precoRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead, IEstoqueFisicoQuantidadeRepositoryWrite estoqueFisicoQuantidadeRepositoryWrite)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _estoqueRepositoryWrite = estoqueRepositoryWrite;
            _precoRepositoryPafWrite = precoRepositoryPafWrite;
            _estoqueQuantidadeRepositoryRead = estoqueQuantidadeRepositoryRead;
            _alteracaoPrecoAppService = alteracaoPrecoAppService;
            _precoRepositoryRead = precoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _estoqueFisicoQuantidadeRepositoryWrite = estoqueFisicoQuantidadeRepositoryWrite;
        }

        /// <summary>
        /// Searches active compositions with the free-text filter and paging, then projects only
        /// the entries that are ComposicaoEmpresa; any other entry in the page is left out of the
        /// projected collection.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina, short tamanho)
        {
            var spec = ProdutoServicoSpecifications.PorAtivoComposicao();
            var resultado = await _produtoServicoEmpresaRepositoryRead.Find(spec, informacao, usuarioIdentity, pagina, tamanho);
            return resultado
                .ProjectedAsDto(ComposicaoMontagemProjection.ProjectedComposicaoMontagemAsCollectionDto(
                    resultado.Lista.OfType<ComposicaoEmpresa>()));
        }

        /// <summary>
        /// The sign of dto.Quantidade picks the direction: 5 assembles, while -2, and also zero,
        /// take the disassembly branch.
        /// </summary>
        public async Task<ComposicaoMontagemDto> Atualizar(ComposicaoMontagemDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, String.Format(Messages.exception_Invalido, "dto"));
            // Loads the composition by the id carried in the DTO, passing an empty component
            // sequence; the assertion that follows rejects a result without ComposicaoEmpresa
            // before any stock is touched.
            var composicao = _produtoServicoEmpresaRepositoryRead.ObterComposicaoMontagem(dto.Composicao.Id, Enumerable.Empty<ComponenteBase>());
            AssertionConcern.AssertArgumentNotNull(composicao.ComposicaoEmpresa, String.Format(Messages.exception_NaoPodeSerNulo, "ComposicaoEmpresa"));
            // The incoming stock DTO is converted through EstoqueProjection.Morfar with a zero
            // argument, and the composition turns it into the stock object that Montar or
            // Desmontar act on.
            var estoqueComposicao = composicao.ObterEstoqueComposicao(EstoqueProjection.Morfar(dto.Estoque, decimal.Zero));
            if (dto.Quantidade > decimal.Zero)
            {
                estoqueComposicao.Montar();
            }
            else
            {
                estoqueComposicao.Desmontar();
            }
            // The stock is persisted before the physical-stock movement and the price update, so
            // those later steps run only once this write has succeeded.
            await _estoqueRepositoryWrite.Update(estoqueComposicao);
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            // A physical-stock movement is created only when the configuration names a default
            // physical stock for compositions, that is, when its reference is neither default nor
            // empty.
            if (!((Selecao)configuracao.Industria.EstoqueFisicoPadraoComposicao).ReferenciaObjectId.IsDefaultOrEmpty())
            {
                _estoqueFisicoQuantidadeRepositoryWrite.CriarEstoqueQuantidadeMovimentacao(((Selecao)configuracao.Industria.EstoqueFisicoPadraoComposicao).ReferenciaObjectId, composicao, estoqueComposicao);
            }
            // Cost price is recalculated from the components only on request, with the user name
            // passed along, and then written through the price repository.
            if (dto.AtualizarPreco)
            {
                composicao.ComposicaoEmpresa.AtualizarPrecoCusto(usuarioIdentity.NomeUsuario);
                _precoRepositoryPafWrite.Update(composicao.ComposicaoEmpresa.Preco);
            }
            // The response is rebuilt from a fresh read of the composition, so it shows the
            // persisted state after this update rather than the values sent in.
            return AtualizarDto(dto);
        }

        /// <summary>
        /// Asynchronous wrapper that runs the synchronous projection on a task-factory task.
        /// </summary>
        public async Task<ComposicaoMontagemDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, ComposicaoMontagemDto dto)
        {
            return await Task.Factory.StartNew(() => AtualizarDto(dto));
        }

        /// <summary>
        /// Overwrites the DTO in place with the composition, its components, the quantity that can
        /// still be assembled, and the components' summed cost and sale values; the same instance
        /// is returned.
        /// </summary>
        private ComposicaoMontagemDto AtualizarDto(ComposicaoMontagemDto dto)
        {
            var composicao = _produtoServicoEmpresaRepositoryRead.ObterComposicaoMontagem(dto.Composicao.Id, Enumerable.Empty<ComponenteBase>());
            dto.Composicao = ProdutoServicoEmpresaProjection.ProjectedAsDto((ProdutoServicoEmpresa)composicao.ComposicaoEmpresa);
            dto.Componentes = ComponenteMontagemProjection.ProjectedAsCollectionDto(composicao.ComponentesEmpresa);
            dto.QuantidadeDisponivelParaMontar = composicao.QuantidadeDisponivelParaMontar;
            dto.ValorCustoComponentes = composicao.ValorCustoComponentes;
            dto.ValorVendaComponentes = composicao.ValorVendaComponentes;
            return dto;
        }

        /// <summary>
        /// Resolves the product from the parsed reference and reads the assembly and disassembly
        /// quantity records of its stock within the date range.
        /// </summary>
        public async Task<HistoricoMontagemDesmontagemComposicaoDto> ObterMontagensDesmontagens(DateTime dataInicial, DateTime dataFinal, string produtoServicoEmpresaReferencia)
        {
            var produtoEmpresa = _produtoServicoEmpresaRepositoryRead.GetById(produtoServicoEmpresaReferencia.TryParseReferencia()) as ProdutoEmpresa;
            var estoquesQuantidadeComposicao = _estoqueQuantidadeRepositoryRead
                .ObterQuantidadeMontagemDesmontagem(dataInicial, dataFinal, produtoEmpresa.EstoqueReferencia.ToString());
            var resultado = new HistoricoMontagemDesmontagemComposicaoDto();
            // Records with a positive quantity become assemblies, and records with a quantity of
            // exactly zero land in neither list.
            var montagem = estoquesQuantidadeComposicao.Where(x => x.Quantidade > Decimal.Zero);
            resultado.Montagens = montagem.Select(x => new ItemHistoricoMontagemDesmontagemComposicaoDto { Quantidade = x.Quantidade, Data = x.DataInclusao });
            var desmontagem = estoquesQuantidadeComposicao.Where(x => x.Quantidade < Decimal.Zero);
            // Disassemblies are stored as negative quantities and reported as positive ones: -3
            // becomes 3.
            resultado.Desmontagens = desmontagem.Select(x => new ItemHistoricoMontagemDesmontagemComposicaoDto { Quantidade = x.Quantidade * -1, Data = x.DataInclusao });
            return await Task.Factory.StartNew(() => resultado);
        }

        public async Task<IEnumerable<ItemComponenteUtilizadoMontagemDto>> ObterComponentesUtilizadosPorPeriodo(DateTime dataInicial, DateTime dataFinal)
        {
            // Outgoing stock records for compositions in the period are grouped by parent stock
            // reference, and the products owning those stocks are then loaded in a single query.
            var grupos = _estoqueQuantidadeRepositoryRead.ObterSaidaEstoqueQuantidadeComposicao(dataInicial, dataFinal).GroupBy(g => g.EstoqueReferenciaParent);
            var produtosEmpresaComponentes = _produtoServicoEmpresaRepositoryRead
                .GetIn<ObjectId>(x => ((ProdutoEmpresa)x).EstoqueReferencia, grupos.Select(x => x.Key))
                .OfType<ProdutoEmpresa>();
            // Products that are compositions themselves are excluded. Each component's quantity is
            // the sum of its group negated: outgoing records of -2 and -3 give 5.
            List<ItemComponenteUtilizadoMontagemDto> resultado = produtosEmpresaComponentes.Where(x => x.ProdutoServico.IsNot<Composicao>()).Select(componente => new ItemComponenteUtilizadoMontagemDto
            {
                Descricao = componente.ProdutoServico.Descricao,
                CodigoInterno = componente.ProdutoServico.CodigoInterno,
                Quantidade = grupos.FirstOrDefault(x => x.Key == componente.EstoqueReferencia).Sum(x => x.Quantidade) * -1
            }).ToList();
            var resultadoAsync = await Task.Factory.StartNew(() => resultado);
            return resultadoAsync;
        }

        /// <summary>
        /// Recalculates cost price for all active products of exact type Composicao and returns the
        /// price formation table built from them.
        /// </summary>
        public async Task<FormacaoPrecovendaDto> AtualizarPrecoCustoTodasComposicao(IUsuarioIdentity usuarioIdentity)
        {
            var spec = ProdutoServicoSpecifications.PorTipoExato(EntitySpecification<ProdutoServico>.Ativo(), (int)TiposAgregados.Composicao);
            // Everything is fetched as one page of Int32.MaxValue items; if nothing is found,
            // FormacaoPrecovendaDtoNull is returned and nothing is written.
            var composicoes = await _produtoServicoEmpresaRepositoryRead.Find(spec, string.Empty, usuarioIdentity, 1, Int32.MaxValue);
            if (!composicoes.Lista.Any()) return new FormacaoPrecovendaDtoNull();
            foreach (var composicao in composicoes.Lista)
            {
                // Each composition is reloaded with its components so that AtualizarPrecoCusto can
                // compute from them before its price is persisted.
                var composicaoMontagem = _produtoServicoEmpresaRepositoryRead.ObterComposicaoMontagem(composicao.Id.ToString(), Enumerable.Empty<ComponenteBase>());
                composicaoMontagem.ComposicaoEmpresa.AtualizarPrecoCusto(usuarioIdentity.NomeUsuario);
                _precoRepositoryPafWrite.Update(composicaoMontagem.ComposicaoEmpresa.Preco);
            }
            // The price-adjustment indices are read as their first page of up to 1000 entries and
            // shared by every item in the table.
            var dto = await _alteracaoPrecoAppService.PesquisarAtivos(String.Empty, 1, 1000);
            var indicesDto = dto.Lista.Select(x => x as AlteracaoPrecoDto).ToList();
            var formacaoPreco = new FormacaoPrecovendaDto
            {
                FormacaoPrecoVendaItens = new List<FormacaoPrecoVendaItemDto>(),
                ListaIndiceCalculoPrecoDeVendas = indicesDto
            };
            var itens = new List<FormacaoPrecoVendaItemDto>();
            // The compositions are queried again after the updates so that each item's price
            // reflects the newly computed cost.
            var composicoesAtualizadas = await _produtoServicoEmpresaRepositoryRead.Find(spec, String.Empty, usuarioIdentity, 1, Int32.MaxValue);
            foreach (var composicao in composicoesAtualizadas.Lista)
            {
                // Each item carries its own copy of the index list and the composition's
                // cost-price history, newest first.
                var itemTabelaPreco = new FormacaoPrecoVendaItemDto
                {
                    Id = composicao.Id.ToStringEmptyWhenDefault(),
                    Preco = composicao.To<IProdutoServicoEmpresa>().Preco.ProjectedAsDto(),
                    ProdutoServicoEmpresa = ProdutoServicoEmpresaProjection.ProjectedAsDto(composicao),
                    IndicesCalculoPrecoDeVenda = new List<AlteracaoPrecoDto>(indicesDto),
                    HistoricoPrecoCusto =
                        _precoRepositoryRead.ObterPrecoHistorico<ItemPrecoCusto>(ObjectId.Parse(composicao.Preco.Id.ToStringOrEmpty()))
                            .OrderByDescending(x => x.Data).ProjectedAsCollectionDto()
                };
                // The sale-price calculation is matched by comparing index ids with the
                // composition's CalculoPrecoVendaReferencia; when nothing matches, an
                // AlteracaoPrecoDtoNull is assigned instead of null.
                var indicePrecoVendaItem = indicesDto.FirstOrDefault(x => x.Id.Equals(composicao.CalculoPrecoVendaReferencia.ToString()));
                itemTabelaPreco.ProdutoServicoEmpresa.CalculoPrecoVenda = indicePrecoVendaItem ?? (AlteracaoPrecoDto)new AlteracaoPrecoDtoNull();
                itens.Add(itemTabelaPreco);
            }
            // The empty list set in the initializer is replaced by the items built above.
            formacaoPreco.FormacaoPrecoVendaItens = itens;
            return formacaoPreco;
        }
    }
}
