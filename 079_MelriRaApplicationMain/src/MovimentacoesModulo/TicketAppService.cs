/*
 * Application service for tickets that turns DTOs into Ticket aggregates and back through
 * TicketProjection, with reads going through _ticketRepositoryRead and writes through
 * _ticketRepositoryWrite. State changes are recorded rather than overwritten. Cancelar and
 * Utilizar append a history entry. Emitir, Utilizar and Criar append lancamentos to manual
 * tickets. Atualizar rebuilds the ticket from the DTO but keeps the stored lancamentos, histories
 * and situation. Searches build a chain of TicketSpecification filters, and Pesquisar normalises
 * the search text before paging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Tickets;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

// ReSharper disable once CheckNamespace
namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Implements the ticket contract plus the company-scoped add, update and reference-update
    /// contracts, so the same class serves all of those callers.
    /// </summary>
    public class TicketAppService : ITicketAppService, IAdicionarEmpresaAppService<TicketDto>, IAtualizarEmpresaAppService<TicketDto>, IReferenciaAtualizarEmpresaAppService<TicketDto>
    {
        /// <summary>
        /// Writes go through this repository and lookups through _ticketRepositoryRead; every
        /// mutating method reads from one and then saves through the other.
        /// </summary>
        private readonly IRepositoryBaseWrite<Ticket> _ticketRepositoryWrite;
        private readonly IRepositoryRead<Ticket> _ticketRepositoryRead;

        public TicketAppService(IRepositoryBaseWrite<Ticket> ticketRepositoryWrite, IRepositoryRead<Ticket> ticketRepositoryRead)
        {
            _ticketRepositoryWrite = ticketRepositoryWrite;
            _ticketRepositoryRead = ticketRepositoryRead;
        }

        /// <summary>
        /// Rejects a null or non-transient DTO, so existing tickets cannot be re-added here. Each
        /// new ticket starts with one "Gerado" history entry stamped with the caller's user name.
        /// </summary>
        public async Task<TicketDto> Adicionar(TicketDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "dto");
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), "dto");

            var ticket = TicketProjection.Morfar(dto, usuarioIdentity.NomeUsuario);
            ticket.AdicionarHistorico(new Gerado(), usuarioIdentity.NomeUsuario, "Gerado");

            _ticketRepositoryWrite.Add(ticket);

            // Only the DTO projection runs on a task; the repository Add above has already run
            // synchronously on the caller's thread.
            return await Task.Factory.StartNew(() => TicketProjection.ProjectedAsDto(ticket));
        }

        /// <summary>
        /// Appends a Cancelado history entry rather than deleting the ticket, saves it, and returns
        /// its DTO. The task returns null when the reference matches no stored ticket.
        /// </summary>
        public Task<TicketDto> Cancelar(string ticketReferencia, IUsuarioIdentity usuarioIdentity)
        {
            return Task.Factory.StartNew(() =>
            {
                var ticketDaBase = _ticketRepositoryRead.GetById(HelperObjectId.TryParseReferencia(ticketReferencia));

                if (ticketDaBase.IsNotNull())
                {
                    var historicoTicket = FluentFactory<HistoricoTicketFactory>.Init()
                        .SetarSituacaoTicket(new Cancelado())
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarObservacao("Ticket cancelado pelo usuário")
                        .Criar();

                    ticketDaBase.AdicionarHistorico(historicoTicket);

                    _ticketRepositoryWrite.Update(ticketDaBase);

                    return TicketProjection.ProjectedAsDto(ticketDaBase);
                }

                return null;
            });
        }

        /// <summary>
        /// Marks a ticket as used in two places: a Utilizado history entry, and a Uso lancamento
        /// for the manual ticket. Returns null if the ticket is not found.
        /// </summary>
        public Task<TicketDto> Utilizar(string ticketReferencia, IUsuarioIdentity usuarioIdentity)
        {
            return Task.Factory.StartNew(() =>
            {
                var ticketDaBase = _ticketRepositoryRead.GetById(HelperObjectId.TryParseReferencia(ticketReferencia));

                if (ticketDaBase.IsNotNull())
                {
                    var historicoTicket = FluentFactory<HistoricoTicketFactory>.Init()
                        .SetarSituacaoTicket(new Utilizado())
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarObservacao("Ticket utilizado")
                        .Criar();

                    ticketDaBase.AdicionarHistorico(historicoTicket);

                    ticketDaBase.ToDo<TicketManual>(x => x.AdicionarLancamento(FluentFactory<LancamentoTicketFactory>.Init()
                        .SetarSituacaoLancamentoTicket(new Uso())
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarObservacao("Utilizado pelo módulo")
                        .Criar()));

                    _ticketRepositoryWrite.Update(ticketDaBase);

                    return TicketProjection.ProjectedAsDto(ticketDaBase);
                }

                return null;
            });
        }

        /// <summary>
        /// Starts from a specification that matches everything and narrows it to the emission-date
        /// range and the situation code. Expiry is filtered only when isVencido is true; false
        /// means no expiry filter, not "only unexpired".
        /// </summary>
        public IEnumerable<TicketDto> ObterTicketsPorSituacao(DateTime dataInicial, DateTime dataFinal, CodigoDescricaoDto situacao, bool isVencido)
        {
            ISpecification<Ticket> specification = TicketSpecification.PorSituacao(TicketSpecification.PorDataEmissao(new TrueSpecification<Ticket>(), dataInicial, dataFinal), situacao.Codigo);

            if (isVencido)
            {
                specification = TicketSpecification.PorIsVencido(specification);
            }

            return TicketProjection.ProjectedAsCollectionDto(_ticketRepositoryRead.Find(specification));
        }

        public TicketDto ObterPorReferencia(string referencia)
        {
            return TicketProjection.ProjectedAsDto(_ticketRepositoryRead.FindOne(TicketSpecification.PorReferencia(referencia)));
        }

        /// <summary>
        /// Issuing adds only an Emissao lancamento to the manual ticket. Unlike Cancelar and
        /// Utilizar, no history entry is written.
        /// </summary>
        public Task<TicketDto> Emitir(string ticketReferencia, IUsuarioIdentity usuarioIdentity)
        {
            return Task.Factory.StartNew(() =>
            {
                var ticketDaBase = _ticketRepositoryRead.GetById(HelperObjectId.TryParseReferencia(ticketReferencia));

                if (ticketDaBase.IsNotNull())
                {
                    ticketDaBase.To<TicketManual>().AdicionarLancamento(FluentFactory<LancamentoTicketFactory>.Init()
                        .SetarSituacaoLancamentoTicket(new Emissao())
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarObservacao("Emitido pelo módulo")
                        .Criar());

                    _ticketRepositoryWrite.Update(ticketDaBase);

                    return TicketProjection.ProjectedAsDto(ticketDaBase);
                }

                return null;
            });
        }

        public TicketDto ObterResumoTicket(string referencia)
        {
            // Unlike ObterPorReferencia, this looks the ticket up by parsed id and calls the
            // projection overload that takes a second argument, here true.
            return TicketProjection.ProjectedAsDto(_ticketRepositoryRead.GetById(HelperObjectId.TryParseReferencia(referencia)), true);
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(PesquisaDto pesquisa)
        {
            // The cast uses 'as', so an Informacao of another type gives null here.
            var pesquisaGerenciadorTicket = pesquisa.Informacao as PesquisaGerenciadorTicketDto;

            return await Pesquisar(TicketSpecification.PorSituacao(TicketSpecification.PorTipo(TicketSpecification.Ativo(), pesquisaGerenciadorTicket.TipoTicket), pesquisaGerenciadorTicket.SituacaoCodigo), pesquisaGerenciadorTicket.Informacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// Shared by PesquisarAtivos and PesquisarInativos. It normalises the search text, asks the
        /// repository for one page, then reorders that page in memory before projecting it.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<Ticket> specification, string informacao, short pagina, short tamanho)
        {
            System.Linq.Expressions.Expression<Func<Ticket, object>> ordenacao = null;

            // Sorting by Referencia is passed to the repository only for an empty search text;
            // otherwise ordenacao stays null.
            if (string.IsNullOrEmpty(informacao))
                ordenacao = pessoa => pessoa.Referencia;

            // Text containing "Referencia" is treated as QR-code content and reduced to that
            // field's value. If extraction throws, the exception is swallowed and the raw text is
            // used as is.
            if (informacao.Contains("Referencia"))
            {
                try
                {
                    informacao = HelperQrCode.ObterValorCampo(informacao, "Referencia");
                }
                catch (Exception)
                {
                }
            }
            else if (!HelperString.IsNullOrEmpty(informacao))
                informacao = $"TK{HelperString.ApenasNumeros(informacao)}";

            var ticketDaBase = await _ticketRepositoryRead.Find(specification, informacao, pagina, tamanho, ordenacao: ordenacao);

            // Ordering applies only to the current page. With search text, OrderByDescending on a
            // boolean puts references that contain the text (case-insensitive) first. Because the
            // sort is stable, each group keeps the repository's order.
            var ticketDaBaseOrdenado = string.IsNullOrWhiteSpace(informacao) ? ticketDaBase.Lista.OrderBy(a => a.Referencia) :
                                                                               ticketDaBase.Lista.OrderByDescending(a => a.Referencia.ToLower().Contains(informacao.ToLower()));

            return ticketDaBase.ProjectedAsDto(TicketProjection.ProjectedAsCollectionDto(ticketDaBaseOrdenado));
        }

        public async Task<PaginaEntityDto> PesquisarInativos(PesquisaDto pesquisa)
        {
            var pesquisaGerenciadorTicket = pesquisa.Informacao as PesquisaGerenciadorTicketDto;

            return await Pesquisar(TicketSpecification.PorSituacao(TicketSpecification.PorTipo(TicketSpecification.Inativo(), pesquisaGerenciadorTicket.TipoTicket), pesquisaGerenciadorTicket.SituacaoCodigo), pesquisaGerenciadorTicket.Informacao, pesquisa.Pagina, pesquisa.Tamanho);
        }

        /// <summary>
        /// Rebuilds the ticket from the DTO, then copies lancamentos, histories and situation from
        /// the stored ticket. This way an update cannot overwrite or drop them. The stored ticket
        /// must exist, since its members are read without a null check.
        /// </summary>
        public async Task<TicketDto> Atualizar(TicketDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var ticketDaBase = _ticketRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));

            var ticket = TicketProjection.Morfar(dto, usuarioIdentity.IdEmpresa);

            ticket.To<TicketManual>().AdicionarLancamentos(ticketDaBase.To<TicketManual>()?.Lancamentos);
            ticket.AdicionarHistoricos(ticketDaBase.Historicos);
            ticket.SetarSituacao(ticketDaBase.Situacao);

            await _ticketRepositoryWrite.UpdateAsync(ticket);

            return TicketProjection.ProjectedAsDto(ticket);
        }

        public async Task<TicketDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, TicketDto dto)
        {
            // Returns the DTO unchanged; no transformation or persistence happens here.
            return await Task.Factory.StartNew(() => dto);
        }

        public IEnumerable<TicketDto> ObterTicketsItensPeriodoEspecifico()
        {
            // Active tickets of the specific-period-items type whose end of validity still holds,
            // per the PorDentroVigenciaFinal filter.
            return TicketProjection.ProjectedAsCollectionDto(_ticketRepositoryRead.Find(TicketSpecification.PorDentroVigenciaFinal(TicketSpecification.PorTipoItensPeriodoEspecifico(TicketSpecification.Ativo()))));
        }

        /// <summary>
        /// Generates a new manual ticket copied from an existing one. It then records on the source
        /// ticket an Emissao lancamento that points to the new ticket's reference.
        /// </summary>
        public async Task<TicketDto> Criar(string ticketReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var ticketDaBase = _ticketRepositoryRead.GetById(HelperObjectId.TryParseReferencia(ticketReferencia));
            
            var ticket = TicketProjection.ProjectedAsDto(ticketDaBase);

            // Id and Referencia are cleared and the history emptied because Adicionar requires a
            // transient DTO and adds its own "Gerado" entry.
            ticket.Id = string.Empty;
            ticket.Referencia = string.Empty;
            ticket.DataEmissao = DateTime.Now;
            ticket.Historicos = new List<MelriRa.Application.Main.Dto.Movimentacoes.HistoricoTicketDto>();
            ticket.Tipo = Infrastructure.Crosscutting.Enum.TipoTicket.Manual;

            // Adicionar must run before the source is updated, because the lancamento below needs
            // result.Referencia from the newly added ticket.
            var result = await Adicionar(ticket, usuarioIdentity);

            ticketDaBase.To<TicketManual>()
                        .AdicionarLancamento(FluentFactory<LancamentoTicketFactory>.Init()
                                                                                   .SetarSituacaoLancamentoTicket(new Emissao())
                                                                                   .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                                                                   .SetarObservacao("Gerado pelo módulo")
                                                                                   .SetarReferenciaTicketGerado(result.Referencia)
                                                                                   .Criar());

            _ticketRepositoryWrite.Update(ticketDaBase);

            return result;
        }
    }
}
