/*
 * Manages cash-register shifts (turnos) for a company: opening with an optional starting-cash
 * entry, editing, closing with payment totals and a stock snapshot, later conferência, paged
 * searches, per-shift totals, and manual entries (lançamentos). Each operation resolves the
 * caller's user record by name and takes the company id from the identity. It builds domain
 * objects from DTOs through fluent builders, stores them through the write repositories, and
 * returns DTOs projected with the system from `_habilitacao`. Opening is refused while the user
 * has an active open shift. Closing an open shift requires that it belongs to the caller. The
 * totals queries span from the shift's opening to its closing time, or to now while it is still
 * open.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.Turnos;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Application.Main.Dto.Filtros;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensLancamentosTurno;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Implements the shift contract plus the add and update interfaces used with a company-scoped
    /// identity; all state is the injected repositories, so an instance holds nothing between
    /// calls.
    /// </summary>
    public class TurnoAppService : ITurnoAppService, IAdicionarEmpresaAppService<TurnoDto>, IAtualizarEmpresaAppService<TurnoDto>
    {
        /// <summary>
        /// Shift reader: supports specification queries, lookup by id, single-result `FindOne` and
        /// a paged `Find` with sorting.
        /// </summary>
        private readonly ITurnoRepositoryRead _turnoRepositoryRead;
        private readonly IRepositoryRead<TurnoLancamento> _turnoLancamentoRepositoryRead;
        private readonly IRepositoryWrite<Turno> _turnoRepositoryWrite;
        private readonly IRepositoryWrite<TurnoLancamento> _turnoLancamentoRepositoryWrite;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        /// <summary>
        /// Each shift projection in this class receives `ObterSistemaPorCnpjEmpresa()` from this
        /// object.
        /// </summary>
        private readonly Habilitacao _habilitacao;
        /// <summary>
        /// The two product readers are used only by `FecharTurno` to capture stock balances when an
        /// open shift is closed.
        /// </summary>
        private readonly IProdutoServicoRepositoryRead _produtoServicoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        public TurnoAppService(ITurnoRepositoryRead turnoRepositoryRead,
                               IRepositoryWrite<Turno> turnoRepositoryWrite,
                               IRepositoryRead<TurnoLancamento> turnoLancamentoRepositoryRead,
                               IRepositoryWrite<TurnoLancamento> turnoLancamentoRepositoryWrite,
                               IUsuarioRepositoryRead usuarioRepositoryRead,
                               IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                               Habilitacao habilitacao,
                               IProdutoServicoRepositoryRead produtoServicoRepositoryRead,
                               IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _turnoRepositoryRead = turnoRepositoryRead;
            _turnoRepositoryWrite = turnoRepositoryWrite;
            _turnoLancamentoRepositoryRead = turnoLancamentoRepositoryRead;
            _turnoLancamentoRepositoryWrite = turnoLancamentoRepositoryWrite;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _habilitacao = habilitacao;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        /// <summary>
        /// Opens a shift for the calling user. It fails if any active open shift already exists,
        /// stamps the opening with the server clock, and stores the shift. When the starting
        /// balance is positive, it also records it as a cash entry.
        /// </summary>
        public async Task<TurnoDto> Adicionar(TurnoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var usuario = _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario);
            // Throws `InvalidOperationException` before anything is written, so a rejected open
            // leaves no partial records.
            VerificarTurnoAberto(usuario);

            // Overwrites any client-supplied opening time, so the shift and its starting-balance
            // entry carry the same timestamp.
            dto.DataHoraAbertura = DateTime.Now;
            var turno = Turno.Criar(usuario, ObjectId.Parse(usuarioIdentity.IdEmpresa), dto.DataHoraAbertura, dto.SaldoInicial, dto.Observacao);
            _turnoRepositoryWrite.Add(turno);

            // A starting balance of zero or less creates no entry. The shift is re-read and
            // returned without going through `Task.Factory`.
            if (dto.SaldoInicial <= decimal.Zero)
                return TurnoProjection.ProjectedAsDto(_turnoRepositoryRead.GetById(turno.Id), _habilitacao.ObterSistemaPorCnpjEmpresa());

            // Observation text: an empty note gives "Saldo inicial do turno", while the note
            // "troco" gives "Saldo inicial do turno: troco". The entry uses origin code 5 and the
            // cash (`Dinheiro`) species.
            var turnoLancamento = FluentFactory<TurnoLancamentoBuilder>.Init()
                .SetarEmpresaReferencia(ObjectId.Parse(usuarioIdentity.IdEmpresa))
                .SetarUsuarioReferencia(usuario.Id)
                .SetarDataHora(dto.DataHoraAbertura)
                .SetarValor(dto.SaldoInicial)
                .SetarObservacao(string.IsNullOrEmpty(dto.Observacao) ? "Saldo inicial do turno" : string.Format("Saldo inicial do turno: {0}", dto.Observacao))
                .SetarOrigemLancamento(OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(5))
                .SetarEspecieRecebimento(new Dinheiro());

            // The entry is added after the shift, and it is linked to the user and company, not to
            // a shift id.
            _turnoLancamentoRepositoryWrite.Add(turnoLancamento.Criar());

            // The shift is re-read from the repository, not taken from the in-memory object, so
            // the DTO shows the stored state; the projection runs on a thread-pool task.
            return await Task.Factory.StartNew(() => TurnoProjection.ProjectedAsDto(_turnoRepositoryRead.GetById(turno.Id), _habilitacao.ObterSistemaPorCnpjEmpresa()));
        }

        /// <summary>
        /// Looks only at this user's active shifts in the open situation, with no company filter. A
        /// null or empty result passes, and one or more matches throws.
        /// </summary>
        private void VerificarTurnoAberto(UsuarioBase usuario)
        {
            var turnosAbertos = _turnoRepositoryRead.Find(TurnoSpecification.AtivoPorSituacaoEPorUsuario(SituacaoTurno.Aberto, usuario.Id));
            if (turnosAbertos == null || !turnosAbertos.Any())
                return;

            throw new InvalidOperationException("Usuário já possui um turno aberto.");
        }

        /// <summary>
        /// Updates the active flag and the opening time of an existing shift. The DTO must be
        /// non-null and non-transient, and the caller's user name is passed along with the new
        /// opening time.
        /// </summary>
        public async Task<TurnoDto> Atualizar(TurnoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TurnoDto).Name);
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(TurnoDto).Name));
            var turno = _turnoRepositoryRead.GetById(ObjectId.Parse(dto.Id));

            // The DTO's `Ativo` value maps directly to `Ativar` or `Desativar`; it is applied on
            // every update, even if unchanged.
            if (dto.Ativo)
                turno.Ativar();
            else
                turno.Desativar();

            turno.AlterarDataHoraAbertura(dto.DataHoraAbertura, usuarioIdentity.NomeUsuario);
            _turnoRepositoryWrite.Update(turno);

            // Projects the in-memory updated entity instead of re-reading it after `Update`.
            return await Task.Factory.StartNew(() => TurnoProjection.ProjectedAsDto(turno, _habilitacao.ObterSistemaPorCnpjEmpresa()));
        }

        /// <summary>
        /// Closes a shift in one of two modes chosen by `TurnoFechado`. When false, the caller's
        /// open shift is closed using the current time and live stock. When true, an already-closed
        /// shift is closed again by id, reusing the DTO's closing time and its stored stock
        /// snapshot.
        /// </summary>
        public async Task<TurnoDto> FecharTurno(TurnoDto turnoDto, IUsuarioIdentity usuarioIdentity)
        {
            // The start message is written before validation. The finish message is written in
            // `finally` only if the `try` block is reached, so a failing user lookup logs a start
            // without a finish.
            var log = new GerarLog();
            log.GravarLog($"Iniciou FecharTurno. Usuário: {usuarioIdentity.NomeUsuario}");

            AssertionConcern.AssertArgumentNotNull(turnoDto, typeof(TurnoDto).Name);
            AssertionConcern.AssertArgumentFalse(turnoDto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(TurnoDto).Name));

            var usuario = _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario);
            var usuarioId = usuario.Id;

            try
            {
                Turno turno;
                IEnumerable<EstoqueFechamento> estoques;

                // Open-shift mode: the shift is found by user and company, not by the DTO's id.
                if (!turnoDto.TurnoFechado)
                {
                    // `TurnoAbertoDoUsuario` repeats the user lookup and filters by the identity's
                    // company, so a shift that is open in another company is not found here.
                    turno = TurnoAbertoDoUsuario(usuarioIdentity);

                    if (turno == null)
                        throw new InvalidOperationException("Usuário não possui turno aberto.");

                    // Compares the shift owner with the caller's user id; a mismatch throws before
                    // any change.
                    if (turno.UsuarioReferencia != usuarioId)
                        throw new InvalidOperationException("Turno não pode ser fechado pois pertence a outro usuário.");

                    // Writes the server's closing time into the incoming DTO, which the builder
                    // below reads.
                    turnoDto.Fechamento.DataHoraFechamento = DateTime.Now;

                    // Loads every product-type item, whose ids then select the company-specific
                    // records for the caller's identity.
                    IEnumerable<ProdutoServico> produtosServicos = _produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications.PorTipo(TipoProdutoServico.Produto));

                    // Each snapshot holds the company record id, the product description and the
                    // stock balance, with 0 when `Estoque` is null. The cast through `object`
                    // requires each record to be a `ProdutoEmpresa` at run time, otherwise it
                    // throws `InvalidCastException`. `Select` is deferred, so the mapping runs
                    // when `estoques` is enumerated.
                    estoques = _produtoServicoEmpresaRepositoryRead
                        .GetIn(x => x.ProdutoServicoReferencia, produtosServicos.Select(x => x.Id), usuarioIdentity)
                        .Select(x => new EstoqueFechamento(x.Id, x.ProdutoServico.Descricao, ((ProdutoEmpresa)(object)x).Estoque?.QuantidadeSaldo ?? 0));
                }
                else
                {
                    // Already-closed mode: the shift is loaded by the DTO id, and no ownership
                    // check is made in this branch.
                    turno = _turnoRepositoryRead.GetById(turnoDto.Id.TryParseReferencia());
                    // In this mode the closing time is whatever the DTO already carries, not the
                    // clock.
                    turnoDto.Fechamento.DataHoraFechamento = turnoDto.Fechamento.DataHoraFechamento;
                    // Reuses the snapshot from the earlier closing, so closing again does not
                    // recount current stock. This requires `TurnoFechamento` to be non-null on the
                    // loaded shift.
                    estoques = turno.TurnoFechamento.EstoquesFechamento;
                }

                // Builds the closing record from the DTO's per-payment totals, including cash,
                // card, cheque, voucher, transfers, gift card, digital wallets, credit and store
                // credit. It adds the observation and the stock snapshot, and records the caller's
                // user name.
                turno.FecharTurno(FluentFactory<TurnoFechamentoBuilder>.Init()
                  .SetarDataHora(turnoDto.Fechamento.DataHoraFechamento)
                  .SetarDinheiro(turnoDto.Fechamento.TotalEspecie)
                  .SetarCartao(turnoDto.Fechamento.TotalCartao)
                  .SetarCheque(turnoDto.Fechamento.TotalCheque)
                  .SetarVale(turnoDto.Fechamento.TotalVale)
                  .SetarDepositoBancario(turnoDto.Fechamento.TotalDepositoBancario)
                  .SetarTotalTed(turnoDto.Fechamento.TotalTed)
                  .SetarTotalDoc(turnoDto.Fechamento.TotalDoc)
                  .SetarTotalValePresente(turnoDto.Fechamento.TotalValePresente)
                  .SetarTotalOutrasEspecies(turnoDto.Fechamento.TotalOutrasEspecies)
                  .SetarObservacao(turnoDto.Fechamento.Observacao)
                  .SetarTotalCarteirasDigitais(turnoDto.Fechamento.TotalCarteirasDigitais)
                  .SetarTotalPrazo(turnoDto.Fechamento.TotalPrazo)
                  .SetarTotalCreditoLoja(turnoDto.Fechamento.TotalCreditoLoja)
                  .SetarEstoquesFechamento(estoques)
                  .Criar(), usuarioIdentity.NomeUsuario);

                _turnoRepositoryWrite.Update(turno);

                return await Task.Factory.StartNew(() => TurnoProjection.ProjectedAsDto(turno, _habilitacao.ObterSistemaPorCnpjEmpresa()));
            }
            catch (Exception ex)
            {
                // Writes the exception to the console, then rethrows with `throw;` so the original
                // stack trace reaches the caller.
                Console.WriteLine(ex);
                throw;
            }
            finally
            {
                log.GravarLog("Finalizou FecharTurno");
            }
        }


        /// <summary>
        /// Totals the convenio-discount sales of a shift. It finds the user's non-cancelled
        /// movement entries in the shift window and loads their movements. It keeps only
        /// `IMovimentacaoConvenio` movements that have a convenio and are not cancelled, then sums
        /// them. Example: products 100 and 50, services 20 and 0, discounts 10 and 5, totals 110
        /// and 45 give a gross of 170, a discount of 15 and a net of 155.
        /// </summary>
        public TotalConvenioTurnoDto ObterTotalDescontoConvenioAplicadoNoTurno(string idTurno)
        {
            var turno = _turnoRepositoryRead.GetById(ObjectId.Parse(idTurno));
            // A shift that is still open, with no `TurnoFechamento`, uses the current time as the
            // end of the window.
            var dataFinal = turno.TurnoFechamento?.DataHora ?? DateTime.Now;

            // Entries are matched by user and time window, not by shift id. Only
            // `TurnoMovimentacao` entries supply movement ids, through `OrigemReferencia`.
            var movimentacoesIds = _turnoLancamentoRepositoryRead.Find(TurnoLancamentoSpecification.PorDataInicialDataFinal(TurnoLancamentoSpecification.PorUsuario(turno.UsuarioReferencia), turno.TurnoAbertura.DataHora, dataFinal))
                .Where(x => x.Is<TurnoMovimentacao>())
                .Where(x => !x.Cancelado)
                .Select(x => x.OrigemReferencia);


            // `ToListEmptyWhenNull` turns a null result into an empty list, so every sum below
            // becomes 0 instead of throwing.
            var listaMovimentacoes = _movimentacaoRepositoryRead
                .GetIn(x => x.Id, movimentacoesIds)
                .ToListEmptyWhenNull()
                .Where(x => x is IMovimentacaoConvenio)
                .Where(x => x.To<IMovimentacaoConvenio>().Convenio != null && x.Situacao.Codigo != (short)SituacaoMovimentacao.Cancelada)
                .ToList();

            // Gross is products plus services, while net is each movement's own `Total`. The
            // difference is not recomputed here from the discount field.
            var totalProdutos = listaMovimentacoes.Sum(x => x.TotalProdutos);
            var totalServicos = listaMovimentacoes.Sum(x => x.TotalServicos);

            var totalDescontos = listaMovimentacoes.Sum(x => x.TotalDescontoAplicado);
            var vendas = listaMovimentacoes.Sum(x => x.Total);

            return new TotalConvenioTurnoDto
            {
                TotalBruto = totalProdutos + totalServicos,
                TotalDescontoConvenio = totalDescontos,
                TotalLiquido = vendas
            };
        }

        /// <summary>
        /// Counts and totals the shift's cancelled sales. Entries must be flagged `Cancelado`, and
        /// their movements must be in the `Cancelada` situation. Example: two cancelled movements
        /// with products 30 and 20, services 0 and 10, totals 28 and 30 give a count of 2, a gross
        /// of 60 and a net of 58.
        /// </summary>
        public TotalCanceladasTurnoDto ObterTotalCancelamentosNoTurno(string idTurno)
        {
            var turno = _turnoRepositoryRead.GetById(ObjectId.Parse(idTurno));
            var dataFinal = turno.TurnoFechamento?.DataHora ?? DateTime.Now;

            var movimentacoesIds = _turnoLancamentoRepositoryRead.Find(TurnoLancamentoSpecification.PorDataInicialDataFinal(TurnoLancamentoSpecification.PorUsuario(turno.UsuarioReferencia), turno.TurnoAbertura.DataHora, dataFinal))
                .Where(x => x.Is<TurnoMovimentacao>())
                .Where(x => x.Cancelado)
                .Select(x => x.OrigemReferencia);


            // The movement must also be cancelled itself, so a cancelled entry whose movement is
            // still active is not counted.
            var listaMovimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, movimentacoesIds).ToListEmptyWhenNull().Where(x => x.Situacao.Codigo == (short)SituacaoMovimentacao.Cancelada).ToList();

            var totalProdutos = listaMovimentacoes.Sum(x => x.TotalProdutos);
            var totalServicos = listaMovimentacoes.Sum(x => x.TotalServicos);
            var vendas = listaMovimentacoes.Sum(x => x.Total);

            return new TotalCanceladasTurnoDto
            {
                Quantidade = listaMovimentacoes.Count,
                TotalBruto = totalProdutos + totalServicos,
                TotalLiquido = vendas
            };
        }

        /// <summary>
        /// Returns the company's active closed shifts whose closing falls between the two dates.
        /// The final date is adjusted with `ToFinalDia` before filtering, and a null result becomes
        /// an empty collection.
        /// </summary>
        public async Task<IEnumerable<TurnoDto>> ObterTurnosPorPeriodoAsync(DateTime dataInicialFechamento, DateTime dataFinalFechamento, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() => TurnoProjection.ProjetedAsCollectionDto(_turnoRepositoryRead.Find(TurnoSpecification.AtivoPorSituacao(TurnoSpecification.PorPeriodoFechamento(TurnoSpecification.PorEmpresa(usuarioIdentity.IdEmpresa.TryParseReferencia()), dataInicialFechamento, dataFinalFechamento.ToFinalDia()), SituacaoTurno.Fechado)).ToListEmptyWhenNull(), _habilitacao.ObterSistemaPorCnpjEmpresa()));
        }

        /// <summary>
        /// Shared paged search: `informacao` is passed as the search text, and results are sorted
        /// newest opening first. The defaults are page 1 and a page size of 30.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<Turno> specification, string informacao, short pagina = 1, short tamanho = 30)
        {
            var pageTurnos = await _turnoRepositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Descending, turno => turno.TurnoAbertura.DataHora);

            return PaginaProjection.ProjectedAsDto(pageTurnos, TurnoProjection.ProjetedAsCollectionDto(pageTurnos.Lista, _habilitacao.ObterSistemaPorCnpjEmpresa()));
        }

        /// <summary>
        /// Pages through active shifts in the given situation.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(SituacaoTurno situacao, IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(TurnoSpecification.AtivoPorSituacao(situacao), informacao, pagina, tamanho);
        }

        /// <summary>
        /// Pages through inactive shifts in the given situation.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativos(SituacaoTurno situacao, IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(TurnoSpecification.InativoPorSituacao(situacao), informacao, pagina, tamanho);
        }

        /// <summary>
        /// Converts one entry DTO into an entity stamped with the identity's company and the
        /// caller's user id, then adds it.
        /// </summary>
        public void AdicionarLancamento(TurnoLancamentoDto turnoLancamentoDto, IUsuarioIdentity usuarioIdentity)
        {
            var usuario = _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario);

            var turnoLancamento = TurnoLancamentoProjection.Morfar(turnoLancamentoDto, ObjectId.Parse(usuarioIdentity.IdEmpresa), usuario.Id);

            _turnoLancamentoRepositoryWrite.Add(turnoLancamento);
        }

        /// <summary>
        /// Saves manual entries. An empty input returns before any lookup. Only DTOs with origin
        /// codes 4 or 5 are kept, and others are dropped without error.
        /// </summary>
        public void AtualizarLancamentos(IEnumerable<TurnoLancamentoDto> turnoMovimentacoesDto, IUsuarioIdentity usuarioIdentity)
        {
            if (!turnoMovimentacoesDto.Any())
                return;

            var usuario = _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario);
            var turnoLancamentos = TurnoLancamentoProjection.MorfarCollection(turnoMovimentacoesDto.Where(x => x.OrigemLancamento.Codigo.In(new[] { 4, 5 })), ObjectId.Parse(usuarioIdentity.IdEmpresa), usuario.Id).ToList();

            foreach (var turnoLancamento in turnoLancamentos)
            {
                // An entity whose id prints as blank is treated as new and added; any other is
                // updated in place.
                if (string.IsNullOrWhiteSpace(turnoLancamento.Id.ToString()))
                {
                    _turnoLancamentoRepositoryWrite.Add(turnoLancamento);
                    continue;
                }

                _turnoLancamentoRepositoryWrite.Update(turnoLancamento);
            }
        }

        /// <summary>
        /// Lists the sangria and suprimento entries of a shift, oldest first, and only for the
        /// shift's own user. The window starts at the DTO's `DataHoraAbertura`, not the stored
        /// opening, and ends at the closing time or now.
        /// </summary>
        public async Task<IEnumerable<TurnoLancamentoDto>> ObterLancamentosDoTurno(TurnoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TurnoDto).Name);
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(TurnoDto).Name));

            var usuarioId = _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario).Id;

            var turno = _turnoRepositoryRead.GetById(ObjectId.Parse(dto.Id));
            // Compares the stored shift owner with the caller, and throws for anyone else.
            if (turno.UsuarioReferencia != usuarioId)
                throw new InvalidOperationException("Informações disponíveis apenas para o usuário do turno logado.");

            var dataFinal = turno.TurnoFechamento?.DataHora ?? DateTime.Now;

            // Requests page 1 with `int.MaxValue` as the page size, so all matching entries come
            // back in one page.
            var pagina = await _turnoLancamentoRepositoryRead
                .Find(TurnoLancamentoSpecification.PorTipoSangriaOuSuprimento(TurnoLancamentoSpecification.PorDataInicialDataFinal(TurnoLancamentoSpecification.PorUsuario(usuarioId), dto.DataHoraAbertura, dataFinal)), string.Empty, 1, int.MaxValue, SortType.Ascending, x => x.DataHora);

            return TurnoLancamentoProjection.ProjetedAsCollectionDto(pagina.Lista);
        }

        /// <summary>
        /// Finds one active open shift of the caller within the identity's company. It returns null
        /// when none exists, which callers must handle.
        /// </summary>
        private Turno TurnoAbertoDoUsuario(IUsuarioIdentity usuarioIdentity)
        {
            var usuario = _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario);
            var usuarioId = usuario.Id;
            var turnosAbertos = _turnoRepositoryRead
                .FindOne(TurnoSpecification.PorUsuario(TurnoSpecification.AtivoPorSituacao(TurnoSpecification.PorEmpresa(
                    ObjectId.Parse(usuarioIdentity.IdEmpresa)), SituacaoTurno.Aberto), usuarioId));

            return turnosAbertos;
        }

        /// <summary>
        /// Returns the caller's open shift as a DTO, using the same company-scoped lookup that
        /// closing uses.
        /// </summary>
        public async Task<TurnoDto> ObterTurnoAbertoDoUsuario(IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() => TurnoProjection.ProjectedAsDto(TurnoAbertoDoUsuario(usuarioIdentity), _habilitacao.ObterSistemaPorCnpjEmpresa()));
        }

        /// <summary>
        /// Records a conferência on an existing shift loaded by id. It uses the DTO's `Conferencia`
        /// totals and timestamp, and does not take a stock snapshot, unlike closing.
        /// </summary>
        public async Task<TurnoDto> ConferirTurno(TurnoDto turnoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(turnoDto, typeof(TurnoDto).Name);
            AssertionConcern.AssertArgumentFalse(turnoDto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(TurnoDto).Name));

            var turno = _turnoRepositoryRead.GetById(turnoDto.Id.TryParseReferencia());

            turnoDto.Conferencia.DataHoraFechamento = turnoDto.Conferencia.DataHoraFechamento;

            // Uses the same builder as closing but passes no stock list, and records the caller's
            // user name with the conferência.
            turno.ConferirTurno(FluentFactory<TurnoFechamentoBuilder>.Init()
                                         .SetarDataHora(turnoDto.Conferencia.DataHoraFechamento)
                                         .SetarDinheiro(turnoDto.Conferencia.TotalEspecie)
                                         .SetarCartao(turnoDto.Conferencia.TotalCartao)
                                         .SetarCheque(turnoDto.Conferencia.TotalCheque)
                                         .SetarVale(turnoDto.Conferencia.TotalVale)
                                         .SetarDepositoBancario(turnoDto.Conferencia.TotalDepositoBancario)
                                         .SetarTotalTed(turnoDto.Conferencia.TotalTed)
                                         .SetarTotalDoc(turnoDto.Conferencia.TotalDoc)
                                         .SetarTotalValePresente(turnoDto.Conferencia.TotalValePresente)
                                         .SetarTotalOutrasEspecies(turnoDto.Conferencia.TotalOutrasEspecies)
                                         .SetarObservacao(turnoDto.Conferencia.Observacao)
                                         .SetarTotalCarteirasDigitais(turnoDto.Conferencia.TotalCarteirasDigitais)
                                         .SetarTotalPrazo(turnoDto.Conferencia.TotalPrazo)
                                         .SetarTotalCreditoLoja(turnoDto.Conferencia.TotalCreditoLoja)
                                         .Criar(), usuarioIdentity.NomeUsuario);

            _turnoRepositoryWrite.Update(turno);

            // Projects the in-memory shift after the update, like `Atualizar`.
            return await Task.Factory.StartNew(() => TurnoProjection.ProjectedAsDto(turno, _habilitacao.ObterSistemaPorCnpjEmpresa()));
        }
    }
}
