/*
 * Serves ticket operations to mobile clients: lookup by reference, listing of active period-item
 * and generator tickets still within their final validity, cancellation, marking as used, manual
 * ticket creation, and creation from a generator ticket. Each public method returns an ApiData
 * envelope, where Data holds the result and Exception holds an error message, so most failures
 * reach the caller as text rather than as a thrown exception. State changes append a history or
 * launch entry to the ticket and then call Update on the write repository. Creation goes through
 * ITicketAppService.Adicionar, and each created ticket is rendered as a consumption slip, exported
 * to PNG and returned as a base64 string.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Tickets;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.FichaConsumo;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using DevExpress.XtraPrinting;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    /// <summary>
    /// Holds no mutable state of its own. Each call reads tickets, configuration, the issuer and
    /// printers through the injected repositories and writes tickets back through the write
    /// repository.
    /// </summary>
    public class TicketMobileAppService : ITicketMobileAppService
    {
        /// <summary>
        /// Reads and writes of Ticket go through separate repositories. The only write made here is
        /// Update, called after a history or launch entry has been appended.
        /// </summary>
        private readonly IRepositoryBaseWrite<Ticket> _ticketRepositoryWrite;
        private readonly IRepositoryRead<Ticket> _ticketRepositoryRead;
        private readonly ITicketAppService _ticketAppService;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<Impressora> _impressoraRepositoryRead;

        public TicketMobileAppService(IRepositoryBaseWrite<Ticket> ticketRepositoryWrite, IRepositoryRead<Ticket> ticketRepositoryRead, ITicketAppService ticketAppService, IConfiguracaoRepositoryRead configuracaoRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead, IRepositoryRead<Impressora> impressoraRepositoryRead)
        {
            _ticketRepositoryWrite = ticketRepositoryWrite;
            _ticketRepositoryRead = ticketRepositoryRead;
            _ticketAppService = ticketAppService;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _impressoraRepositoryRead = impressoraRepositoryRead;
        }

        /// <summary>
        /// Finds the ticket with the matching reference and projects it to a DTO. When utilizar
        /// parses as true and the ticket is valid, it also marks the ticket as used. The
        /// synchronous repository work runs on a task started by Task.Factory.StartNew.
        /// </summary>
        public async Task<ApiData<TicketDto>> ObterTicketPorReferencia(string referencia, string utilizar, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var apiData = new ApiData<TicketDto>();
                try
                {
                    var ticket = _ticketRepositoryRead.FindOne(TicketSpecification.PorReferencia(referencia));
                    // A missing ticket becomes the message returned in Exception, and Data is left
                    // unset.
                    if (HelperObject.IsNull(ticket))
                        throw new Exception("Nenhum ticket localizado.");

                    // The DTO is built before the use step, so it shows the ticket as it was
                    // before the Utilizado entry is added.
                    apiData.Data = TicketProjection.ProjectedAsDto(ticket, false);

                    // Convert.ToBoolean accepts "true" or "false" in any letter case and returns
                    // false for null. Any other text throws FormatException, which the catch
                    // places in Exception while Data already holds the projected ticket.
                    if (Convert.ToBoolean(utilizar) && ticket.Valido)
                        Utilizar(usuarioIdentity, ticket);
                }
                catch (Exception e)
                {
                    apiData.Exception = e.Message;
                }
                return apiData;
            });
        }

        /// <summary>
        /// Lists tickets that are active, of the period-item type and within their final validity,
        /// by nesting the specifications. An empty result is reported as an error message rather
        /// than as an empty list.
        /// </summary>
        public async Task<ApiData<IEnumerable<TicketDto>>> ObterTicketsItensPeriodoEspecifico(IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var apiData = new ApiData<IEnumerable<TicketDto>>();
                try
                {
                    var tickets = _ticketRepositoryRead.Find(TicketSpecification.PorDentroVigenciaFinal(TicketSpecification.PorTipoItensPeriodoEspecifico(EntitySpecification<Ticket>.Ativo())));
                    if (HelperObject.IsNull(tickets) || !tickets.Any())
                        throw new Exception("Nenhum ticket localizado.");

                    apiData.Data = TicketProjection.ProjectedAsCollectionDto(tickets);
                }
                catch (Exception e)
                {
                    apiData.Exception = e.Message;
                }
                return apiData;
            });
        }

        /// <summary>
        /// Same flow as the period-item listing, but the filter selects generator tickets.
        /// </summary>
        public async Task<ApiData<IEnumerable<TicketDto>>> ObterTicketsGeradores(IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var apiData = new ApiData<IEnumerable<TicketDto>>();
                try
                {
                    var tickets = _ticketRepositoryRead.Find(TicketSpecification.PorDentroVigenciaFinal(TicketSpecification.PorTipoGeradores(EntitySpecification<Ticket>.Ativo())));
                    if (HelperObject.IsNull(tickets) || !tickets.Any())
                        throw new Exception("Nenhum ticket localizado.");

                    apiData.Data = TicketProjection.ProjectedAsCollectionDto(tickets);
                }
                catch (Exception e)
                {
                    apiData.Exception = e.Message;
                }
                return apiData;
            });
        }

        /// <summary>
        /// Appends a Cancelado history entry with the user name and persists the ticket. Data is
        /// true only when both steps finish without throwing. No validity check is made before
        /// cancelling.
        /// </summary>
        public async Task<ApiData<bool>> Cancelar(string referencia, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var apiData = new ApiData<bool>();
                try
                {
                    var ticket = _ticketRepositoryRead.FindOne(TicketSpecification.PorReferencia(referencia));
                    if (HelperObject.IsNull(ticket))
                        throw new Exception("Nenhum ticket localizado.");

                    ticket.AdicionarHistorico(FluentFactory<HistoricoTicketFactory>.Init().SetarSituacaoTicket(new Cancelado())
                                                                                          .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                                                                          .SetarObservacao("Ticket alterado para 'Cancelado' através do mobile")
                                                                                          .Criar());

                    _ticketRepositoryWrite.Update(ticket);

                    apiData.Data = true;
                }
                catch (Exception e)
                {
                    apiData.Exception = e.Message;
                }
                return apiData;
            });
        }

        /// <summary>
        /// Shared by the lookup path and the public Utilizar overload. It appends a Utilizado
        /// history entry carrying the user name and persists the ticket. It does not check validity
        /// itself: the lookup path checks Valido before calling it, and the public overload does
        /// not.
        /// </summary>
        private void Utilizar(IUsuarioIdentity usuarioIdentity, Ticket ticket)
        {
            ticket.AdicionarHistorico(FluentFactory<HistoricoTicketFactory>.Init().SetarSituacaoTicket(new Utilizado())
                                                                                  .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                                                                                  .SetarObservacao("Ticket alterado para 'Utilizado' através do mobile")
                                                                                  .Criar());


            _ticketRepositoryWrite.Update(ticket);
        }

        /// <summary>
        /// Marks the ticket with the given reference as used. A missing ticket or a failed update
        /// ends up as the message in Exception, and Data is never set to true.
        /// </summary>
        public async Task<ApiData<bool>> Utilizar(string referencia, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var apiData = new ApiData<bool>();
                try
                {
                    var ticket = _ticketRepositoryRead.FindOne(TicketSpecification.PorReferencia(referencia));
                    if (HelperObject.IsNull(ticket))
                        throw new Exception("Nenhum ticket localizado.");

                    Utilizar(usuarioIdentity, ticket);

                    apiData.Data = true;
                }
                catch (Exception e)
                {
                    apiData.Exception = e.Message;
                }
                return apiData;
            });
        }

        /// <summary>
        /// Creates each DTO as a new manual ticket through the ticket app service. It then renders
        /// a consumption slip image for every creation that did not fault and returns the images as
        /// base64 PNG strings.
        /// </summary>
        public async Task<ApiData<IEnumerable<string>>> Adicionar(IEnumerable<TicketDto> tickets, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<IEnumerable<string>>();
            // Configuration, issuer and printers are loaded before the try block, so a failure
            // here propagates out of the method instead of being placed in Exception.
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);
            var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;
            var impressoras = _impressoraRepositoryRead.Find(EntitySpecification<Impressora>.Ativo());
            try
            {
                var resultado = new List<string>();
                var listaImpressos = new List<InformacaoImpresso>();
                foreach (var ticket in tickets)
                {
                    // A DTO that carries a reference reuses the validity window of the stored
                    // ticket with that reference. When no stored ticket is found, the window falls
                    // back to now and the configured expiry. The reference is cleared before the
                    // DTO is passed on for creation.
                    if (!HelperString.IsNullOrEmpty(ticket.Referencia))
                    {
                        var ticketDaBase = _ticketRepositoryRead.FindOne(TicketSpecification.PorReferencia(ticket.Referencia));
                        ticket.PeriodoVigenciaInicial = HelperObject.IsNotNull(ticketDaBase) ? ticketDaBase.PeriodoVigenciaInicial : DateTime.Now;
                        ticket.PeriodoVigenciaFinal = HelperObject.IsNotNull(ticketDaBase) ? ticketDaBase.PeriodoVigenciaFinal : RetornarDataValidade(configuracao);
                        ticket.Referencia = string.Empty;
                    }
                    else
                    {
                        // Without a reference, the window starts now and ends at the expiry
                        // computed by RetornarDataValidade.
                        ticket.PeriodoVigenciaInicial = DateTime.Now;
                        ticket.PeriodoVigenciaFinal = RetornarDataValidade(configuracao);
                    }

                    // Every created ticket gets the current time as its emission date and the
                    // Manual type, whatever the DTO carried.
                    ticket.DataEmissao = DateTime.Now;
                    ticket.Tipo = TipoTicket.Manual;

                    // Each creation is awaited in turn, so slips are collected in input order. A
                    // faulted creation is skipped silently: no slip is produced and no message is
                    // recorded for it.
                    await _ticketAppService.Adicionar(ticket, usuarioIdentity).ContinueWith(task =>
                    {
                        if (!task.IsFaulted)
                        {
                            // Informacao is the description alone, or, when Valor is above zero,
                            // the description plus a second line with R$ and the value formatted
                            // to two decimals. The footer comes from the active printer whose Id
                            // equals the parsed ReferenciaAmbienteProducao, or is empty when none
                            // matches. Password, print flag, roll width and document number come
                            // from the submitted DTO, not from the created ticket.
                            listaImpressos.Add(new InformacaoImpresso
                            {
                                Informacao = task.Result.Valor > 0 ? $"{task.Result.Descricao}\n" + $"R$ {HelperDecimal.FormatarCampoValor(task.Result.Valor, 2)}" : $"{task.Result.Descricao}",
                                Referencia = task.Result.Referencia,
                                TextoQrCode = task.Result.TextoQrCode,
                                MensagemRodapeFichaConsumo = impressoras?.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(ticket.ReferenciaAmbienteProducao)))?.MensagemRodapeEtiquetaConsumo ?? string.Empty,
                                PeriodoVigenciaInicial = task.Result.PeriodoVigenciaInicial,
                                PeriodoVigenciaFinal = task.Result.PeriodoVigenciaFinal,
                                Senha = ticket.Senha,
                                ImprimirSenhaEtiquetaConsumo = ticket.ImprimirSenhaEtiquetaConsumo,
                                LarguraBobinaImpressao = ticket.LarguraBobinaImpressao,
                                NumeroDocumento = ticket.NumeroDocumento
                            });
                        }
                    });
                }

                foreach (var etiquetaConsumo in listaImpressos)
                {
                    using (var stream = new MemoryStream())
                    {
                        // LarguraBobinaImpressao equal to "1" selects the 56/57/58 mm layout; any
                        // other value, including null, selects the 79/80 mm layout. Both layouts
                        // receive the issuer's image and trade name, so a null issuer throws here
                        // inside the try, and the message is returned in Exception.
                        var report = etiquetaConsumo.LarguraBobinaImpressao != "1" ? (IRelatorio)new RelatorioFichaConsumo79Mm80Mm(etiquetaConsumo, 0, true, etiquetaConsumo.MensagemRodapeFichaConsumo, etiquetaConsumo.NumeroDocumento, etiquetaConsumo.ImprimirSenhaEtiquetaConsumo, etiquetaConsumo.Senha, emitente.Imagem, emitente.NomeFantasia) : new RelatorioFichaConsumo56Mm57Mm58Mm(etiquetaConsumo, 0, true, etiquetaConsumo.MensagemRodapeFichaConsumo, etiquetaConsumo.NumeroDocumento, etiquetaConsumo.ImprimirSenhaEtiquetaConsumo, etiquetaConsumo.Senha, emitente.Imagem, emitente.NomeFantasia);

                        // Processar yields the printable document, which is exported into the
                        // memory stream as a 600 dpi PNG and then encoded as base64.
                        report.Processar().ExportToImage(stream, new ImageExportOptions { Resolution = 600, Format = ImageFormat.Png });
                        resultado.Add(Convert.ToBase64String(stream.ToArray()));
                    }
                }
                // Data is set only after every slip has rendered. A failure on any slip discards
                // the images already produced and leaves only the message.
                result.Data = resultado;
            }
            catch (Exception e)
            {
                result.Exception = e.Message;
            }
            return result;
        }

        /// <summary>
        /// Expiry is today plus DiasValidadeTicketConsumo days, at the configured final hour and
        /// minute, with seconds set to zero. Called at 15:30 on the 10th with 2 days and a final
        /// time of 23:59, it returns the 12th at 23:59:00. With 0 days and a final time of 08:00,
        /// it returns 08:00 today, which can be earlier than now.
        /// </summary>
        private DateTime RetornarDataValidade(Configuracao configuracao)
        {
            var dataBase = DateTime.Now.AddDays(configuracao.Saida.DiasValidadeTicketConsumo.Valor);
            return new DateTime(dataBase.Year, dataBase.Month, dataBase.Day, configuracao.Saida.HoraFinalValidadeTicketConsumo.Valor.Hour, configuracao.Saida.HoraFinalValidadeTicketConsumo.Valor.Minute, 0);
        }

        /// <summary>
        /// Creates a new manual ticket copied from a generator ticket and records on the generator
        /// a launch pointing at the new ticket. It returns the new ticket's slip as a base64 PNG.
        /// </summary>
        public async Task<ApiData<string>> Criar(TicketDto ticket, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<string>();
            // Lookup, type check, creation and the generator update all run before the try block.
            // The not-found and not-generator errors, and any creation or update failure,
            // therefore propagate as a faulted task instead of filling Exception.
            var ticketDaBase = _ticketRepositoryRead.FindOne(TicketSpecification.PorReferencia(ticket.Referencia));
            if (HelperObject.IsNull(ticketDaBase))
                throw new Exception("Nenhum ticket gerador localizado.");

            if (ticketDaBase.Tipo != TipoTicket.Gerador)
                throw new Exception("Ticket não é do tipo gerador.");

            // Before creation, the copy is cleared of Id, reference and history and stamped with
            // the current time and the Manual type. Other fields, such as the validity window, are
            // kept from the generator.
            var novoTicket = TicketProjection.ProjectedAsDto(ticketDaBase, false);
            novoTicket.Id = string.Empty;
            novoTicket.Referencia = string.Empty;
            novoTicket.DataEmissao = DateTime.Now;
            novoTicket.Historicos = new List<Application.Main.Dto.Movimentacoes.HistoricoTicketDto>();
            novoTicket.Tipo = TipoTicket.Manual;

            var resultado = await _ticketAppService.Adicionar(novoTicket, usuarioIdentity);

            // The Emissao launch stores the reference returned for the new ticket, which links the
            // generator to the generated ticket. The generator is then persisted with Update.
            HelperObject.To<TicketManual>(ticketDaBase).AdicionarLancamento
            (
                FluentFactory<LancamentoTicketFactory>.Init().SetarSituacaoLancamentoTicket(new Emissao())
                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                .SetarObservacao("Gerado pelo módulo")
                .SetarReferenciaTicketGerado(resultado.Referencia)
                .Criar()
            );

            _ticketRepositoryWrite.Update(ticketDaBase);

            var impressoras = _impressoraRepositoryRead.Find(EntitySpecification<Impressora>.Ativo());
            var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;
            try
            {
                // Unlike Adicionar, every slip field here, including password and roll width, is
                // taken from the created ticket returned by the service.
                InformacaoImpresso etiquetaConsumo = new InformacaoImpresso
                {
                    Informacao = resultado.Valor > 0 ? $"{resultado.Descricao}\n" + $"R$ {HelperDecimal.FormatarCampoValor(resultado.Valor, 2)}" : $"{resultado.Descricao}",
                    Referencia = resultado.Referencia,
                    TextoQrCode = resultado.TextoQrCode,
                    MensagemRodapeFichaConsumo = impressoras?.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(resultado.ReferenciaAmbienteProducao)))?.MensagemRodapeEtiquetaConsumo ?? string.Empty,
                    PeriodoVigenciaInicial = resultado.PeriodoVigenciaInicial,
                    PeriodoVigenciaFinal = resultado.PeriodoVigenciaFinal,
                    Senha = resultado.Senha,
                    ImprimirSenhaEtiquetaConsumo = resultado.ImprimirSenhaEtiquetaConsumo,
                    LarguraBobinaImpressao = resultado.LarguraBobinaImpressao,
                    NumeroDocumento = resultado.NumeroDocumento
                };

                // Uses the same layout choice as Adicionar: "1" selects the narrow roll layout,
                // and anything else selects the 79/80 mm one.
                IRelatorio report = etiquetaConsumo.LarguraBobinaImpressao != "1" ? (IRelatorio)new RelatorioFichaConsumo79Mm80Mm(etiquetaConsumo, 0, true, etiquetaConsumo.MensagemRodapeFichaConsumo, etiquetaConsumo.NumeroDocumento, etiquetaConsumo.ImprimirSenhaEtiquetaConsumo, etiquetaConsumo.Senha, emitente.Imagem, emitente.NomeFantasia) : new RelatorioFichaConsumo56Mm57Mm58Mm(etiquetaConsumo, 0, true, etiquetaConsumo.MensagemRodapeFichaConsumo, etiquetaConsumo.NumeroDocumento, etiquetaConsumo.ImprimirSenhaEtiquetaConsumo, etiquetaConsumo.Senha, emitente.Imagem, emitente.NomeFantasia);

                using (var stream = new MemoryStream())
                {
                    report.Processar().ExportToImage(stream, new ImageExportOptions { Resolution = 600, Format = ImageFormat.Png });
                    result.Data = Convert.ToBase64String(stream.ToArray());
                }
            }
            catch (Exception e)
            {
                // Only failures while building or rendering the slip reach this catch. By this
                // point the new ticket and the generator's launch are already saved.
                result.Exception = e.Message;
            }
            return result;
        }
    }
}
