/*
 * Manages company-scoped product returns on top of a generic CRUD base. It checks that no return
 * asks for more than was sold and keeps each return's follow-up steps in line with its state.
 * Every mutating call runs through ExecutarComTrava, so within the AppDomain these operations run
 * one at a time across all instances. Each mutation loads the return, checks its state with a
 * ValidarPode* guard, attaches its movements and person through PreencherMovimentacaoPessoa,
 * changes it and saves it. Remaining balances come from EstoquesJaDevolvidos, which groups stock
 * already returned by a "movement|item number" key. DescontarDevolvidos then subtracts that stock
 * from the stock sold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Devolucoes;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MoreLinq;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Besides the base CRUD, it adds balance validation, credit generation, cancellation, MEI
    /// stock adjustment and DAV quantity deduction for returns.
    /// </summary>
    public class DevolucaoAppService :
        CrudEmpresaAppService<Devolucao, DevolucaoDto>,
        IDevolucaoAppService
    {
        /// <summary>
        /// Initial and maximum count of 1 make this a mutex, and being static it is shared by every
        /// instance in the AppDomain; it gives no exclusion across processes.
        /// </summary>
        private static readonly SemaphoreSlim TravaDevolucao = new SemaphoreSlim(1, 1);

        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        /// <summary>
        /// Only GerarCredito writes through this repository, adding one customer credit item per
        /// return.
        /// </summary>
        private readonly IRepositoryBaseWrite<ItemCreditoDebitoCliente> _itemCreditoRepositoryWrite;
        private readonly IRepositoryRead<Devolucao> _devolucaoRepositoryRead;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IProdutoServicoAppService _produtoServicoAppService;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;

        public DevolucaoAppService(IRepositoryRead<Devolucao> repositoryRead,
                                  IRepositoryWrite<Devolucao> repositoryWrite,
                                  IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                  IRepositoryBaseWrite<ItemCreditoDebitoCliente> itemCreditoRepositoryWrite,
                                  IRepositoryRead<Pessoa> pessoaRepositoryRead,
                                  IProdutoServicoAppService produtoServicoAppService,
                                  IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite) :
            base(repositoryRead, repositoryWrite)
        {
            // The same read repository also goes to the base class, which exposes it as
            // RepositoryRead; this typed copy is used by Pesquisar.
            _devolucaoRepositoryRead = repositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _itemCreditoRepositoryWrite = itemCreditoRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _produtoServicoAppService = produtoServicoAppService;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            // Informacao must hold a PesquisaDevolucaoDto: the as-cast gives null for any other
            // type and the next statement then dereferences it.
            var pesquisaDevolucao = pesquisa.Informacao as PesquisaDevolucaoDto;

            return await Pesquisar(
                EntityEmpresaSpecification<Devolucao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                pesquisaDevolucao.Informacao,
                pesquisaDevolucao,
                pesquisa.Pagina,
                pesquisa.Tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisaDevolucao = pesquisa.Informacao as PesquisaDevolucaoDto;

            return await Pesquisar(
                EntityEmpresaSpecification<Devolucao>.InativoPorEmpresa(usuarioIdentity.IdEmpresa),
                pesquisaDevolucao.Informacao,
                pesquisaDevolucao,
                pesquisa.Pagina,
                pesquisa.Tamanho);
        }

        /// <summary>
        /// Adds the return-type filter to the given active or inactive specification, then reads
        /// one page sorted by Id in descending order; callers always pass the page and size, so the
        /// defaults 1 and 15 apply only to direct calls.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(
            ISpecification<Devolucao> specification,
            string informacao,
            PesquisaDevolucaoDto pesquisaDto,
            short pagina = 1,
            short tamanho = 15)
        {
            var devolucoes = await _devolucaoRepositoryRead.Find(
                DevolucaoSpecifications.PorTipo(specification, pesquisaDto.TipoDevolucao),
                informacao,
                pagina,
                tamanho,
                SortType.Descending,
                x => x.Id);

            // Projecting the page goes through the batched Projetar overload, so movements and
            // people are loaded once per page rather than once per return.
            return devolucoes.ProjectedAsDto(Projetar(devolucoes.Lista));
        }

        public override Task<DevolucaoDto> Adicionar(DevolucaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The base add runs under the shared lock, so it cannot interleave with another return
            // operation of this service in the same AppDomain.
            return ExecutarComTrava(() => base.Adicionar(dto, usuarioIdentity));
        }

        public override Task<DevolucaoDto> Atualizar(DevolucaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return ExecutarComTrava(() =>
            {
                // The check runs inside the locked callback, so no other locked operation can
                // change the return's state between the check and the base update; a missing id
                // fails with "Devolução não encontrada."
                ValidarPodeAlterar(RepositoryRead.GetById(dto.Id.TryParseReferencia()));
                return base.Atualizar(dto, usuarioIdentity);
            });
        }

        public Task<DevolucaoDto> GerarCredito(DevolucaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return ExecutarComTrava(async () =>
            {
                var entity = RepositoryRead.GetById(dto.Id.TryParseReferencia());
                // Rejects a missing or cancelled return, and one whose CreditoDevolucao is already
                // set, so a repeated call cannot add a second credit.
                ValidarPodeGerarCredito(entity);

                // Movements and person must be attached first, because TotalGerarCredito is read
                // from the projection of the filled entity.
                var entityNew = PreencherMovimentacaoPessoa(entity);

                var itemCredito = new ItemCreditoCliente(
                    entityNew.PessoaReferencia,
                    entityNew.ProjectedAsDto().TotalGerarCredito,
                    entityNew.Id);
                // The credit item is stored for the return's person with the computed total and
                // the return's id, before the return itself is marked and saved.
                await _itemCreditoRepositoryWrite.AddAsync(itemCredito);

                // Marks the return with the user name through SetarCreditoCliente, and only then
                // is the return saved.
                entityNew.SetarCreditoCliente(usuarioIdentity.NomeUsuario);
                await RepositoryWrite.UpdateAsync(entityNew);

                return entityNew.ProjectedAsDto();
            });
        }

        public Task<DevolucaoDto> Cancelar(string dtoId, IUsuarioIdentity usuarioIdentity)
        {
            return ExecutarComTrava(async () =>
            {
                var entity = RepositoryRead.GetById(dtoId.TryParseReferencia());
                // Cancellation is refused once a nota exists or DAV quantities were deducted; the
                // guard does not look at a generated credit or an MEI adjustment.
                ValidarPodeCancelar(entity);

                var entityNew = PreencherMovimentacaoPessoa(entity);
                entityNew.Cancelar(usuarioIdentity.NomeUsuario);
                await RepositoryWrite.UpdateAsync(entityNew);

                return entityNew.ProjectedAsDto();
            });
        }

        public Task<DevolucaoDto> AdicionarAjusteEstoqueMei(DevolucaoDto dto, bool isCancelamento, IUsuarioIdentity usuarioIdentity)
        {
            return ExecutarComTrava(async () =>
            {
                var entity = RepositoryRead.GetById(dto.Id.TryParseReferencia());
                // When isCancelamento is true the cancellation rules apply instead of the "not yet
                // adjusted" check.
                ValidarPodeAjustarEstoqueMei(entity, isCancelamento);

                // Stock changes come from the items in the caller's DTO, not from the stored
                // return.
                foreach (var item in dto.Itens)
                {
                    var produtosEmpresa = _produtoServicoAppService.ObterProdutoServicoEmpresaPorId(
                        usuarioIdentity,
                        new[] { item.ProdutoServicoEmpresaReferencia });

                    // Lazy sequence of the loaded products' simple stock quantities; only the
                    // non-grid branch below sums it.
                    var listaEstoque = produtosEmpresa.Select(x => x.ProdutoEmpresa.Estoque.Quantidade);

                    // Grid stock is adjusted grade by grade, matched by barcode, and only for DTO
                    // grades with a positive quantity.
                    if (item.Estoque.Is<EstoqueGradeDto>())
                    {
                        produtosEmpresa.FirstOrDefault(x => x.Id.Equals(item.ProdutoServicoEmpresaReferencia)).ProdutoEmpresa.Estoque.ToDo<EstoqueGradeDto>(gradeDto =>
                        {
                            foreach (var gradeItem in item.Estoque.To<EstoqueGradeDto>().Grades.Where(x => x.Estoque.Quantidade > 0))
                            {
                                var grade = gradeDto.Grades.FirstOrDefault(x => x.CodigoBarras.Equals(gradeItem.CodigoBarras));
                                if (grade.IsNull())
                                {
                                    // This return leaves the whole callback, so later grades of
                                    // this item are not changed and AjustarEstoqueGrade is not
                                    // called for it.
                                    return;
                                }

                                if (isCancelamento)
                                {
                                    // Example: company grade stock 10 and returned grade quantity
                                    // 3 give 7 on cancellation and 13 on adjustment at the next
                                    // branch.
                                    grade.Estoque.Quantidade -= item.Estoque.To<EstoqueGradeDto>().Grades.FirstOrDefault(x => x.CodigoBarras.Equals(gradeItem.CodigoBarras))?.Estoque.Quantidade ?? 0;
                                }
                                else
                                {
                                    grade.Estoque.Quantidade += item.Estoque.To<EstoqueGradeDto>().Grades.FirstOrDefault(x => x.CodigoBarras.Equals(gradeItem.CodigoBarras))?.Estoque.Quantidade ?? 0;
                                }
                            }

                            // Saves the whole modified grid for the product once all of its grades
                            // have been processed.
                            _produtoServicoAppService.AjustarEstoqueGrade(item.ProdutoServicoEmpresaReferencia, gradeDto, usuarioIdentity);
                        });
                    }
                    else
                    {
                        // The new absolute quantity is computed here and passed on: with 20 in
                        // stock and 2 returned, an adjustment sets 22 and a cancellation sets 18.
                        var estoqueProduto = isCancelamento
                            ? listaEstoque.Sum() - item.Estoque.Quantidade
                            : listaEstoque.Sum() + item.Estoque.Quantidade;

                        _produtoServicoAppService.AjustarEstoque(item.ProdutoServicoEmpresaReferencia, estoqueProduto, usuarioIdentity.NomeUsuario);
                    }
                }

                // The return is filled again after the stock changes; a cancellation cancels it,
                // otherwise it is marked as MEI-adjusted with the DTO's parsed id.
                var newEntity = PreencherMovimentacaoPessoa(entity);
                if (isCancelamento == true)
                {
                    newEntity.Cancelar(usuarioIdentity.NomeUsuario);
                }
                else
                {
                    newEntity.SetarAjusteEstoqueMei(usuarioIdentity.NomeUsuario, dto.Id.TryParseReferencia());
                }
                await RepositoryWrite.UpdateAsync(newEntity);

                return newEntity.ProjectedAsDto();
            });
        }

        public Task<IEnumerable<DevolucaoDto>> DevolucoesPorPeriodo(DateTime dataInicial, DateTime dataFinal, string pessoaReferencia, TipoDevolucaoPesquisa tipoDevolucao, IUsuarioIdentity usuarioIdentity)
        {
            // The filters nest as inclusion-date range, then return type, then exclusion of
            // cancelled returns; the person filter is added only when a reference is given.
            var specification = DevolucaoSpecifications.NaoCancelado(DevolucaoSpecifications.PorTipo(DevolucaoSpecifications.PorDataInclusao(dataInicial, dataFinal), tipoDevolucao));
            if (!string.IsNullOrEmpty(pessoaReferencia))
            {
                specification = DevolucaoSpecifications.PorPessoaReferencia(specification, pessoaReferencia.TryParseReferencia());
            }

            // The query is issued on the calling thread; only the ordering by inclusion date and
            // the projection run in the started task.
            var resultado = RepositoryRead.Find(specification);

            return Task.Factory.StartNew(() => Projetar(resultado.OrderBy(x => x.DataInclusao)));
        }

        protected override Devolucao Morfar(DevolucaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Loads the main movement and every extra referenced movement in one query and
            // materializes them, so building the entity and validating the balance use the same
            // list.
            var visitorMovimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, MoreEnumerable.Concat(dto.MovimentacaoReferencia.TryParseReferencia(), dto.MovimentacoesReferencia.Select(x => x.TryParseReferencia()))).ToList();
            var devolucao = dto.Morfar(usuarioIdentity.IdEmpresa, usuarioIdentity.NomeUsuario, visitorMovimentacoes);
            // Throws before the entity is handed back when any movement is cancelled or any item
            // asks for more than its remaining balance.
            ValidarSaldoDevolucao(devolucao, visitorMovimentacoes);

            return devolucao;
        }

        protected override DevolucaoDto Projetar(Devolucao devolucao)
        {
            return PreencherMovimentacaoPessoa(devolucao).ProjectedAsDto();
        }

        protected override IEnumerable<DevolucaoDto> Projetar(IEnumerable<Devolucao> lista)
        {
            // Collects the distinct main and extra movement ids of all returns, treating null
            // extra references as none, so that one batched query covers the whole list.
            var movimentacoesReferencia = lista
                .SelectMany(x => MoreEnumerable.Concat(
                    x.MovimentacaoReferencia,
                    x.MovimentacoesReferencia?.Select(y => y.TryParseReferencia()) ?? new List<ObjectId>()))
                .Distinct()
                .ToListEmptyWhenNull();
            var pessoasReferencias = lista.Select(x => x.PessoaReferencia).Distinct();

            var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, movimentacoesReferencia);
            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, pessoasReferencias);

            // Every return receives the full arrays of loaded movements and people.
            return lista.Select(x => x.SetarMovimentacao(movimentacoes.ToArray()).SetarPessoa(pessoas.ToArray())).ProjectedAsCollectionDto();
        }

        private Devolucao PreencherMovimentacaoPessoa(Devolucao devolucao)
        {
            // Single-return version of the batch fill: unlike the list overload,
            // MovimentacoesReferencia must not be null here.
            var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, MoreEnumerable.Concat(devolucao.MovimentacaoReferencia, devolucao.MovimentacoesReferencia.Select(x => x.TryParseReferencia())));
            var pessoa = _pessoaRepositoryRead.GetById(devolucao.PessoaReferencia);

            return devolucao.SetarMovimentacao(movimentacoes.ToArray()).SetarPessoa(new[] { pessoa });
        }

        public async Task<IEnumerable<ItemDevolucaoMovimentacaoDto>> ObterMovimentacoesPorProdutoDevolucao(string pessoaReferencia, IEnumerable<ProdutoServicoEmpresaDto> produtos, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var itensVisitor = new List<ItemDevolucaoMovimentacaoDto>();

                // The filters nest as company, BackOffice origin, the DAV/service-order type
                // filter, waiting situation, the given person and finally the given products.
                var lista = _movimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification.PorProdutoServicoEmpresaReferencia(
                        MovimentacaoSpecification.PorPessoa(
                            MovimentacaoSpecification.PorSituacaoAguardando(
                                MovimentacaoSpecification.OrPorTipo<DocumentoAuxiliarVendaOrdemServico>(
                                    MovimentacaoSpecification.PorOrigem(
                                        EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa),
                                        PlataformaOrigem.BackOffice))), pessoaReferencia),
                        produtos.Select(x => x.Id.TryParseReferencia()))).ProjectedAsCollectionDto().ToListEmptyWhenNull();

                // Unlike ObterSaldoItensDevolucao, no return under edit is passed for exclusion,
                // so every counted return reduces the balance.
                var estoquesDevolvidos = EstoquesJaDevolvidos(usuarioIdentity.IdEmpresa.TryParseReferencia(), lista.Select(x => x.Id.TryParseReferencia()), ObjectId.Empty);
                foreach (var movimentacao in lista)
                {
                    // Keeps non-cancelled items of the requested products; a key missing from the
                    // lookup gives an empty sequence, which leaves the item's stock unchanged.
                    itensVisitor.AddRange(
                        movimentacao.Itens
                            .Where(y => !y.Cancelado && produtos.Select(x => x.Id).Contains(y.ProdutoServicoEmpresaReferencia.ToString()))
                            .Select(item => new ItemDevolucaoMovimentacaoDto
                            {
                                MovimentacaoNumero = movimentacao.Numero,
                                MovimentacaoReferencia = movimentacao.Id,
                                Item = ComSaldoDevolucao(item, estoquesDevolvidos[ChaveItem(movimentacao.Id, item.Numero)])
                            })
                            .Where(x => x.Item.Estoque.Quantidade > 0));
                }

                return itensVisitor;
            });
        }

        public Task<IEnumerable<ItemDevolucaoDto>> ObterSaldoItensDevolucao(IEnumerable<string> movimentacoesReferencia, string devolucaoId, IUsuarioIdentity usuarioIdentity)
        {
            return Task.Factory.StartNew<IEnumerable<ItemDevolucaoDto>>(() =>
            {
                var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, movimentacoesReferencia.Select(x => x.TryParseReferencia())).ToList();
                // The return being edited is excluded, so its own stored quantities do not reduce
                // the balance shown while it is edited.
                var estoquesDevolvidos = EstoquesJaDevolvidos(usuarioIdentity.IdEmpresa.TryParseReferencia(), movimentacoes.Select(x => x.Id), devolucaoId.TryParseReferencia());

                // Only non-cancelled items that implement IItemProduto are listed, each with its
                // sold stock minus returned stock, and lines with nothing left are dropped.
                return movimentacoes.SelectMany(movimentacao => movimentacao.Itens.Where(item => !item.Cancelado).OfType<IItemProduto>()
                   .Select(item => new ItemDevolucaoDto
                   {
                       MovimentacaoReferencia = movimentacao.Id.ToString(),
                       NumeroItem = item.Numero,
                       Estoque = DescontarDevolvidos(
                            item.EstoqueMovimentacao.ProjectedAsDto(),
                            estoquesDevolvidos[ChaveItem(movimentacao.Id.ToString(), item.Numero)])
                   })).Where(x => x.Estoque.Quantidade > 0).ToList();
            });
        }

        public Task<DevolucaoDto> AjustarEstoqueDevolucaoDav(DevolucaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return ExecutarComTrava(async () =>
            {
                // Rejects a missing or cancelled return, and one whose DAV deduction was already
                // recorded.
                ValidarPodeAjustarDav(RepositoryRead.GetById(dto.Id.TryParseReferencia()));

                var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, dto.Itens.Select(x => x.MovimentacaoReferencia.TryParseReferencia()));
                var movimentacoesComDevolucao = new List<string>();

                // Items are grouped by movement so that each DAV gets one history entry and one
                // update.
                foreach (var itemDevolucaoDto in dto.Itens.GroupBy(item => item.MovimentacaoReferencia).ToList())
                {
                    // Every referenced movement must exist, because a null davAncorado is
                    // dereferenced in the inner loop.
                    var davAncorado = movimentacoes.FirstOrDefault(x => x.Id.Equals(itemDevolucaoDto.Key.TryParseReferencia()));

                    var itensDevolvidos = new List<ItemDevolvidoDav>();
                    foreach (var itemDevolucao in itemDevolucaoDto)
                    {
                        // Items that are cancelled or have no matching number on the DAV are
                        // skipped silently.
                        var item = davAncorado.Itens.Where(x => !x.Cancelado).FirstOrDefault(x => x.Numero.Equals(itemDevolucao.NumeroItem));
                        if (item.IsNull())
                        {
                            continue;
                        }

                        // The deducted quantity is written onto the DAV item itself, built from
                        // the returned stock.
                        item.To<IItemDocumentoAuxiliarProduto>().SetarQuantidadeDevolvida(EstoqueProjection.Morfar(itemDevolucao.Estoque, decimal.Zero));

                        itensDevolvidos.Add(ItemDevolvidoDav.Criar()
                            .ComMovimentacaoReferencia(davAncorado.Id.ToString())
                            .ComProdutoServicoEmpresaReferencia(itemDevolucao.ProdutoServicoEmpresaReferencia)
                            .ComProdutoServicoDescricao(itemDevolucao.Descricao)
                            .ComQuantidadeDevolvida(itemDevolucao.Estoque.Quantidade));
                    }

                    // A DAV is saved and listed only when at least one of its items matched.
                    if (itensDevolvidos.Any())
                    {
                        davAncorado.To<DocumentoAuxiliarVendaBase>()?.AdicionarHistoricoDavDevolvido(DateTime.Now, usuarioIdentity.NomeUsuario, itensDevolvidos);
                        // Each DAV is updated synchronously before the return is saved.
                        _movimentacaoRepositoryWrite.Update(davAncorado);
                        movimentacoesComDevolucao.Add(davAncorado.Id.ToString());
                    }
                }

                // When nothing matched, the DTO goes back unchanged and the return is not marked.
                if (!movimentacoesComDevolucao.Any())
                {
                    return dto;
                }

                // Reloads the return and fills it again, then records the list of DAV ids that
                // were changed.
                var entity = RepositoryRead.GetById(dto.Id.TryParseReferencia());
                var newEntity = PreencherMovimentacaoPessoa(entity);
                newEntity.SetarDavAjustado(usuarioIdentity.NomeUsuario, movimentacoesComDevolucao);

                await RepositoryWrite.UpdateAsync(newEntity);

                return newEntity.ProjectedAsDto();
            });
        }

        /// <summary>
        /// Executa uma ação sob trava cooperativa, compartilhada por todas as instâncias do serviço na mesma AppDomain.
        /// </summary>
        private static async Task<T> ExecutarComTrava<T>(Func<Task<T>> acao)
        {
            // Waits with no timeout or cancellation token, so callers queue until the lock is
            // free.
            await TravaDevolucao.WaitAsync();
            try
            {
                // The lock is held until the action's task completes, not merely until it is
                // started.
                return await acao();
            }
            finally
            {
                // Releasing in finally frees the lock also when a guard or repository call throws.
                TravaDevolucao.Release();
            }
        }

        private void ValidarSaldoDevolucao(Devolucao devolucao, IList<Movimentacao> movimentacoes)
        {
            // A single cancelled movement among those referenced rejects the whole return.
            AssertionConcern.AssertArgumentFalse(
                movimentacoes.Any(x => x.Situacao.Is<Cancelado>()),
                "Não é possível registrar devolução de movimentação cancelada.");

            // The return's own id is excluded, so on update its previously stored quantities are
            // not counted twice.
            var estoquesJaDevolvidos = EstoquesJaDevolvidos(
                devolucao.EmpresaReferencia,
                movimentacoes.Select(x => x.Id),
                devolucao.Id);

            // Lines that point to the same movement item are summed together, so splitting a
            // quantity across lines cannot get past the check.
            foreach (var itensPorMovimentacaoENumero in devolucao.Itens.GroupBy(item => ChaveItem(MovimentacaoDoItem(devolucao, item), item.NumeroItem)))
            {
                var quantidadeADevolver = itensPorMovimentacaoENumero.Sum(x => x.Estoque.ProjectedAsDto().Quantidade);
                // Zero or negative totals are not checked.
                if (quantidadeADevolver <= 0)
                {
                    continue;
                }

                var itemDevolucao = itensPorMovimentacaoENumero.First();
                var movimentacaoDoItem = movimentacoes.FirstOrDefault(x => x.Id.ToString() == MovimentacaoDoItem(devolucao, itemDevolucao));
                // A movement that is not loaded counts as zero sold, so any positive quantity for
                // it fails.
                var quantidadeVendida = movimentacaoDoItem == null
                    ? decimal.Zero
                    : movimentacaoDoItem.Itens.Where(x => !x.Cancelado && x.Numero == itemDevolucao.NumeroItem)
                        .OfType<IItemProduto>().Sum(x => x.EstoqueMovimentacao.ProjectedAsDto().Quantidade);

                // Example: sold 10, earlier returns of 3 and 4 leave a balance of 3, so returning
                // 5 fails; a missing key sums to 0 and the result is clamped at zero.
                var saldoDisponivel = Math.Max(decimal.Zero, quantidadeVendida - estoquesJaDevolvidos[itensPorMovimentacaoENumero.Key].Sum(x => x.Quantidade));

                AssertionConcern.AssertArgumentFalse(
                    quantidadeADevolver > saldoDisponivel,
                    $"Item {itemDevolucao.Descricao}: a quantidade a devolver ({quantidadeADevolver:0.###}) é maior que o saldo disponível para devolução ({saldoDisponivel:0.###}).");
            }
        }

        private ILookup<string, EstoqueDto> EstoquesJaDevolvidos(ObjectId empresaReferencia, IEnumerable<ObjectId> movimentacoesReferencia, ObjectId devolucaoId)
        {
            // Reads non-cancelled returns of the company that touch the given movements and skips
            // the one with devolucaoId.
            return RepositoryRead.Find(DevolucaoSpecifications.NaoCancelado(DevolucaoSpecifications.PorMovimentacoes(empresaReferencia, movimentacoesReferencia))).Where(devolucao => !devolucao.Id.Equals(devolucaoId))
                .SelectMany(devolucao => devolucao.Itens.ToListEmptyWhenNull().Select(item => new { Devolucao = devolucao, Item = item, Movimentacao = MovimentacaoDoItem(devolucao, item) }))
                .Where(x => x.Devolucao.HistoricoDavDevolvido?.MovimentacoesReferencia?.Contains(x.Movimentacao) != true)
                .ToLookup(x => ChaveItem(x.Movimentacao, x.Item.NumeroItem), x => x.Item.Estoque.ProjectedAsDto());
        }

        private static string MovimentacaoDoItem(Devolucao devolucao, ItemDevolucao item)
        {
            // An item's own movement reference takes precedence; otherwise the item belongs to the
            // return's main movement.
            return !item.MovimentacaoReferencia.IsNullOrEmpty() ? item.MovimentacaoReferencia : devolucao.MovimentacaoReferencia.ToString();
        }

        private static string ChaveItem(string movimentacaoReferencia, int numeroItem)
        {
            // Example: movement "a1" and item number 3 give "a1|3", the key shared by the lookup
            // and the validation.
            return $"{movimentacaoReferencia}|{numeroItem}";
        }

        private static ItemDto ComSaldoDevolucao(ItemDto item, IEnumerable<EstoqueDto> estoquesDevolvidos)
        {
            // The given DTO is changed in place and the same instance is returned.
            item.Estoque = DescontarDevolvidos(item.Estoque, estoquesDevolvidos);
            return item;
        }

        private static EstoqueDto DescontarDevolvidos(EstoqueDto estoqueVendido, IEnumerable<EstoqueDto> estoquesDevolvidos)
        {
            // Materialized once because the sequence is enumerated in several branches.
            var devolvidos = estoquesDevolvidos.ToList();
            if (!devolvidos.Any())
            {
                return estoqueVendido;
            }

            // Grid quantities are reduced per barcode and clamped: 5 sold minus returns of 2 and 4
            // gives 0, not -1.
            estoqueVendido.ToDo<EstoqueGradeDto>(vendido =>
            {
                var gradesDevolvidas = devolvidos.OfType<EstoqueGradeDto>().SelectMany(x => x.Grades).ToList();
                foreach (var grade in vendido.Grades)
                {
                    grade.Estoque.Quantidade = Math.Max(
                        decimal.Zero,
                        grade.Estoque.Quantidade - gradesDevolvidas.Where(x => x.CodigoBarras == grade.CodigoBarras).Sum(x => x.Estoque.Quantidade));
                }
            });

            // Lot quantities are reduced per lot number, with the same clamp at zero.
            estoqueVendido.ToDo<EstoqueLoteDto>(vendido =>
            {
                var lotesDevolvidos = devolvidos.OfType<EstoqueLoteDto>().SelectMany(x => x.Lotes).ToList();
                foreach (var lote in vendido.Lotes)
                {
                    lote.Estoque.Quantidade = Math.Max(
                        decimal.Zero,
                        lote.Estoque.Quantidade - lotesDevolvidos.Where(x => x.Numero == lote.Numero).Sum(x => x.Estoque.Quantidade));
                }
            });

            estoqueVendido.ToDo<EstoqueSerialDto>(vendido =>
            {
                // Serials already returned are removed from the sold list by code.
                var seriaisDevolvidos = devolvidos.OfType<EstoqueSerialDto>().SelectMany(x => x.Seriais).Select(x => x.Codigo).ToList();
                vendido.Seriais = vendido.Seriais.Where(x => !seriaisDevolvidos.Contains(x.Codigo)).ToList();
            });

            // Only a simple stock has its top-level quantity reduced here.
            if (estoqueVendido.IsNormal)
            {
                estoqueVendido.Quantidade = Math.Max(decimal.Zero, estoqueVendido.Quantidade - devolvidos.Sum(x => x.Quantidade));
            }

            return estoqueVendido;
        }

        private static void ValidarPodeAlterar(Devolucao devolucao)
        {
            AssertionConcern.AssertArgumentNotNull(devolucao, "Devolução não encontrada.");
            // Any follow-up (cancellation, credit, nota, MEI adjustment or DAV deduction) blocks
            // edits.
            AssertionConcern.AssertArgumentTrue(
                !devolucao.Cancelado && devolucao.CreditoDevolucao.IsNull() && devolucao.NotaDevolucao.IsNull() && devolucao.AjusteEstoqueMei.IsNull() && devolucao.HistoricoDavDevolvido.IsNull(),
                "Devolução cancelada, com crédito gerado, nota emitida ou estoque ajustado não pode ser alterada.");
        }

        private static void ValidarPodeGerarCredito(Devolucao devolucao)
        {
            AssertionConcern.AssertArgumentNotNull(devolucao, "Devolução não encontrada.");
            AssertionConcern.AssertArgumentFalse(devolucao.Cancelado, "Devolução cancelada não pode gerar crédito.");
            AssertionConcern.AssertArgumentTrue(devolucao.CreditoDevolucao.IsNull(), "O crédito desta devolução já foi gerado.");
        }

        private static void ValidarPodeCancelar(Devolucao devolucao)
        {
            AssertionConcern.AssertArgumentNotNull(devolucao, "Devolução não encontrada.");
            AssertionConcern.AssertArgumentFalse(devolucao.Cancelado, "Esta devolução já foi cancelada.");
            AssertionConcern.AssertArgumentTrue(devolucao.NotaDevolucao.IsNull() && devolucao.HistoricoDavDevolvido.IsNull(), "Devolução com nota emitida ou quantidade abatida do DAV não pode ser cancelada.");
        }

        private static void ValidarPodeAjustarEstoqueMei(Devolucao devolucao, bool isCancelamento)
        {
            // The cancellation path of the MEI adjustment reuses the general cancellation rules.
            if (isCancelamento)
            {
                ValidarPodeCancelar(devolucao);
                return;
            }

            AssertionConcern.AssertArgumentNotNull(devolucao, "Devolução não encontrada.");
            // A non-cancellation adjustment is allowed only once, on a return that is not
            // cancelled.
            AssertionConcern.AssertArgumentTrue(!devolucao.Cancelado && devolucao.AjusteEstoqueMei.IsNull(), "O estoque desta devolução já foi ajustado.");
        }

        private static void ValidarPodeAjustarDav(Devolucao devolucao)
        {
            AssertionConcern.AssertArgumentNotNull(devolucao, "Devolução não encontrada.");
            // The DAV deduction is allowed only once, on a return that is not cancelled.
            AssertionConcern.AssertArgumentTrue(!devolucao.Cancelado && devolucao.HistoricoDavDevolvido.IsNull(), "A quantidade desta devolução já foi abatida do DAV.");
        }
    }
}
