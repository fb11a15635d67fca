/*
 * Serves a mobile client's cash-register shift operations: reading the user's open shift, opening
 * and closing it, recording suprimento and sangria entries, and producing printable receipts. Each
 * public method wraps its work in try/catch and returns an ApiData whose Data holds the result or
 * whose Exception holds only the exception message, so errors reach the caller as text rather than
 * as thrown exceptions. The user is resolved by NomeUsuario and the company by parsing IdEmpresa
 * as a MongoDB ObjectId. Receipt methods get text lines from GeradorImpressoTurnoService, wrap
 * each line in an Impressao, lay them out in an XtraReport through GerarPdf, and return that
 * report as both a PNG and a PDF, each Base64-encoded.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.AuxiliaresProjection.Turnos;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Services;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Impressao;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensLancamentosTurno;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    public class TurnoMobileAppService : ITurnoMobileAppService
    {
        private readonly ITurnoRepositoryRead _turnoRepositoryRead;
        private readonly IRepositoryWrite<Turno> _turnoRepositoryWrite;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        /// <summary>
        /// Writes shift entries: the opening balance in AbrirTurno and the entries made by
        /// RegistrarSuprimento and RegistrarSangria.
        /// </summary>
        private readonly IRepositoryWrite<TurnoLancamento> _turnoLancamentoRepositoryWrite;
        private readonly ITurnoRelatorioAppService _turnoRelatorioAppService;
        private readonly ITurnoAppService _turnoAppService;
        /// <summary>
        /// Used only in ObterImpresso, where the system resolved from the company CNPJ is passed to
        /// the shift projection.
        /// </summary>
        private readonly Habilitacao _habilitacao;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IProdutoServicoRepositoryRead _produtoServicoRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        /// <summary>
        /// Every dependency is injected and stored as given, with no null checks, so a missing
        /// service only fails when a method first uses it.
        /// </summary>
        public TurnoMobileAppService(ITurnoRepositoryRead turnoRepositoryRead,
            IUsuarioRepositoryRead usuarioRepositoryRead,
            IRepositoryWrite<Turno> turnoRepositoryWrite,
            IRepositoryWrite<TurnoLancamento> turnoLancamentoRepositoryWrite,
            ITurnoRelatorioAppService turnoRelatorioAppService,
            ITurnoAppService turnoAppService,
            Habilitacao habilitacao,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IProdutoServicoRepositoryRead produtoServicoRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _turnoRepositoryRead = turnoRepositoryRead;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _turnoRepositoryWrite = turnoRepositoryWrite;
            _turnoLancamentoRepositoryWrite = turnoLancamentoRepositoryWrite;
            _turnoRelatorioAppService = turnoRelatorioAppService;
            _turnoAppService = turnoAppService;
            _habilitacao = habilitacao;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _produtoServicoRepositoryRead = produtoServicoRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        #region Turno

        /// <summary>
        /// Any exception from the lookup or the projection, including an IdEmpresa that cannot be
        /// parsed as an ObjectId, is returned as result.Exception instead of being thrown.
        /// </summary>
        public ApiData<TurnoMobileDto> ObterTurnoAberto(IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<TurnoMobileDto>();

            try
            {
                var turnoDto = TurnoProjection.ProjectedAsMobileDto(TurnoAbertoDoUsuario(usuarioIdentity));

                result.Data = turnoDto;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// The user is found by name, then the shift is found by composing specifications: company
        /// first, then active with situation Aberto, then owned by that user's Id.
        /// </summary>
        private Turno TurnoAbertoDoUsuario(IUsuarioIdentity usuarioIdentity)
        {
            var usuario = _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorNome(usuarioIdentity.NomeUsuario));

            return _turnoRepositoryRead.FindOne(TurnoSpecification.PorUsuario(TurnoSpecification.AtivoPorSituacao(TurnoSpecification.PorEmpresa(new MongoDB.Bson.ObjectId(usuarioIdentity.IdEmpresa)), SituacaoTurno.Aberto), usuario.Id));
        }

        /// <summary>
        /// Steps run in order: reject a user who already has an open shift, stamp the opening time,
        /// create and save the shift, then save an opening-balance entry only when SaldoInicial is
        /// positive.
        /// </summary>
        public async Task<ApiData<TurnoMobileDto>> AbrirTurno(TurnoMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<TurnoMobileDto>();

            try
            {
                var usuario = _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorNome(usuarioIdentity.NomeUsuario));

                // This check filters by user and situation only, not by company, so an open shift
                // in any company blocks opening a new one.
                VerificarTurnoAberto(usuario);

                // The time is written into the dto as text and then parsed back by
                // HelperDate.TryToDateTime, so the shift and its balance entry share one timestamp
                // at second precision. The caller's dto is changed as well.
                dto.DataHoraAbertura = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

                var turno = Turno.Criar(usuario,
                                        new MongoDB.Bson.ObjectId(usuarioIdentity.IdEmpresa),
                                        HelperDate.TryToDateTime(dto.DataHoraAbertura),
                                        dto.SaldoInicial,
                                        dto.Observacao);

                // The shift and its balance entry are saved by two separate calls. If the second
                // call throws, the shift is already stored and only the error message comes back.
                await _turnoRepositoryWrite.AddAsync(turno);

                // For a zero or negative balance, such as SaldoInicial 0, only the shift is saved
                // and it is returned after being read back by Id.
                if (dto.SaldoInicial <= 0)
                {
                    result.Data = TurnoProjection.ProjectedAsMobileDto(_turnoRepositoryRead.GetById(turno.Id));
                    return result;
                }

                // The opening balance is saved as a Dinheiro entry with origin code 5, the same
                // origin RegistrarSuprimento uses. For example, an Observacao of "troco" gives the
                // text "Saldo inicial do turno: troco", while an empty one gives just "Saldo
                // inicial do turno".
                var rec = FluentFactory<TurnoLancamentoBuilder>.Init().SetarEmpresaReferencia(new MongoDB.Bson.ObjectId(usuarioIdentity.IdEmpresa))
                                                      .SetarUsuarioReferencia(usuario.Id)
                                                      .SetarDataHora(HelperDate.TryToDateTime(dto.DataHoraAbertura))
                                                      .SetarValor(dto.SaldoInicial)
                                                      .SetarObservacao(string.IsNullOrEmpty(dto.Observacao) ? "Saldo inicial do turno" : $"Saldo inicial do turno: {dto.Observacao}")
                                                      .SetarOrigemLancamento(OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(5))
                                                      .SetarEspecieRecebimento(new Dinheiro())
                                                      .Criar();

                await _turnoLancamentoRepositoryWrite.AddAsync(rec);

                // The shift is read back from the repository after both writes rather than
                // projected from the in-memory object.
                result.Data = TurnoProjection.ProjectedAsMobileDto(_turnoRepositoryRead.GetById(turno.Id));
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// A null or empty result lets the caller continue. Any match throws
        /// InvalidOperationException, which AbrirTurno returns as its error message.
        /// </summary>
        private void VerificarTurnoAberto(UsuarioBase usuario)
        {
            var turnos = _turnoRepositoryRead.Find(TurnoSpecification.AtivoPorSituacaoEPorUsuario(SituacaoTurno.Aberto, usuario.Id));

            if (turnos == null)
                return;

            if (!turnos.Any())
                return;

            throw new InvalidOperationException("Usuário já possui um turno aberto.");
        }

        /// <summary>
        /// A shift can only be closed when an open one exists in the user's company and its
        /// UsuarioReferencia equals the Id of the user found by name. The closing data is then
        /// built, applied to the aggregate and saved.
        /// </summary>
        public async Task<ApiData<TurnoMobileDto>> FecharTurno(TurnoMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<TurnoMobileDto>();

            try
            {
                var turno = this.TurnoAbertoDoUsuario(usuarioIdentity);
                if (turno == null)
                    throw new InvalidOperationException("Usuário não possui turno aberto.");

                var usuario = _usuarioRepositoryRead.FindOne(UsuarioSpecifications.PorNome(usuarioIdentity.NomeUsuario));

                if (turno.UsuarioReferencia != usuario.Id)
                    throw new InvalidOperationException("Turno não pode ser fechado pois pertence a outro usuário.");

                // FechamentoMobile must be non-null here, or the NullReferenceException ends up in
                // result.Exception. The time uses the same text round trip as in AbrirTurno.
                dto.FechamentoMobile.DataHoraFechamento = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

                // Builds the stock snapshot in two steps: first every product-type ProdutoServico,
                // then the company-level records whose ProdutoServicoReferencia is among their
                // Ids, scoped through usuarioIdentity.
                var script = _produtoServicoRepositoryRead.Find(ProdutoServicoSpecifications.PorTipo(TipoProdutoServico.Produto));
                // Each record becomes an EstoqueFechamento with its Id, description and stock
                // balance, using 0 when Estoque is null. The cast requires every record to be a
                // ProdutoEmpresa; any other type throws InvalidCastException, which is caught
                // below.
                var estoquesFechamento = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.ProdutoServicoReferencia, script.Select(x => x.Id), usuarioIdentity).Select(x => new EstoqueFechamento(x.Id,
                    x.ProdutoServico.Descricao,
                    ((ProdutoEmpresa)x).Estoque?.QuantidadeSaldo ?? 0));

                // The builder copies one total per payment species from the mobile dto and adds
                // the stock snapshot. The aggregate's FecharTurno also receives the user name.
                turno.FecharTurno(FluentFactory<TurnoFechamentoBuilder>.Init().SetarDataHora((HelperDate.TryToDateTime(dto.FechamentoMobile.DataHoraFechamento)))
                                                              .SetarDinheiro((dto.FechamentoMobile.TotalEspecie))
                                                              .SetarCartao((dto.FechamentoMobile.TotalCartao))
                                                              .SetarCheque((dto.FechamentoMobile.TotalCheque))
                                                              .SetarVale((dto.FechamentoMobile.TotalVale))
                                                              .SetarDepositoBancario((dto.FechamentoMobile.TotalDepositoBancario))
                                                              .SetarTotalTed((dto.FechamentoMobile.TotalTed))
                                                              .SetarTotalDoc((dto.FechamentoMobile.TotalDoc))
                                                              .SetarTotalValePresente((dto.FechamentoMobile.TotalValePresente))
                                                              .SetarTotalOutrasEspecies((dto.FechamentoMobile.TotalOutrasEspecies))
                                                              .SetarObservacao((dto.FechamentoMobile.Observacao))
                                                              .SetarTotalCarteirasDigitais(dto.FechamentoMobile.TotalCarteirasDigitais)
                                                              .SetarTotalPrazo(dto.FechamentoMobile.TotalPrazo)
                                                              .SetarTotalCreditoLoja(dto.FechamentoMobile.TotalCreditoLoja)
                                                              .SetarEstoquesFechamento(estoquesFechamento)
                                                              .Criar(), usuarioIdentity.NomeUsuario);

                await _turnoRepositoryWrite.UpdateAsync(turno);

                // Unlike AbrirTurno, the in-memory shift is projected after the update and is not
                // read back from the repository.
                result.Data = TurnoProjection.ProjectedAsMobileDto(turno);
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Builds the closing receipt: the shift projected as a full dto, its conference report,
        /// the convenio discount total and the cancellations. The closing section comes first and
        /// the conference section second. Both are rendered to PNG and PDF.
        /// </summary>
        public ApiData<Impressao> ObterImpresso(TurnoMobileImpressaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<Impressao>();
            try
            {
                var parametroLoja = _configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

                // Only this lookup parses TurnoReferencia with TryParseReferencia. The three
                // report calls below receive the raw reference.
                var turno = TurnoProjection.ProjectedAsDto(_turnoRepositoryRead.GetById(dto.TurnoReferencia.TryParseReferencia()), _habilitacao.ObterSistemaPorCnpjEmpresa());

                var relatorioConferencia = _turnoRelatorioAppService.ObterConferenciaTurno(dto.TurnoReferencia);

                var relatorioTotalDescontoConvenio = this._turnoAppService.ObterTotalDescontoConvenioAplicadoNoTurno(dto.TurnoReferencia);

                var relatorioCanceladas = this._turnoAppService.ObterTotalCancelamentosNoTurno(dto.TurnoReferencia);

                // True selects the 58 layout of the generator, and any other width selects the
                // wider one.
                var geradorImpresso = new GeradorImpressoTurnoService(dto.LarguraImpressoMobile == LarguraImpressoMobile._58cm);

                var relatorioFechamento = geradorImpresso.ObterRelatorioFechamentoDeTurno(turno);

                // The store setting ImprimirItensVendidosFechamentoTurno decides whether sold
                // items are printed. It must hold a Boleano, or the cast throws and the call
                // returns the error message.
                var relatorioConferenciaFechamento = geradorImpresso.ObterRelatorioConferenciaFechamentoDeTurno(relatorioConferencia, relatorioTotalDescontoConvenio, relatorioCanceladas, ((Boleano)parametroLoja.Saida.ImprimirItensVendidosFechamentoTurno).Valor);

                var conteudoManad = new List<string>();
                conteudoManad.AddRange(relatorioFechamento);
                conteudoManad.AddRange(relatorioConferenciaFechamento);

                var relatorioMobile = new Impressao();

                // Each text line becomes its own InformacaoImpressao with a single highlighted,
                // centered column. GerarPdf later turns each one into one label.
                foreach (var l in conteudoManad)
                    relatorioMobile.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(l).ComDestaque().IsCentralizado()));

                var relatorio = GerarPdf(relatorioMobile.Informacoes, dto.LarguraImpressoMobile);

                // The PNG and the PDF are both exported from the same report instance.
                relatorioMobile.RelatorioBase64 = Convert.ToBase64String(ExportPdfToPng(relatorio));
                relatorioMobile.RelatorioBase64Pdf = ExportPdfToBase64(relatorio);

                result.Data = relatorioMobile;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Saves an active Dinheiro entry with origin code 5, the current time and the requested
        /// value, then returns a SUPRIMENTO receipt with an empty observation. Unlike AbrirTurno,
        /// this write is the synchronous Add, and nothing here checks that the user has an open
        /// shift.
        /// </summary>
        public ApiData<Impressao> RegistrarSuprimento(TurnoSuprimentoMobileDto suprimento, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<Impressao>();
            try
            {
                var dto = new TurnoLancamentoDto
                {
                    DataHora = DateTime.Now,
                    OrigemLancamento = OrigemLancamentoTurnoProjection.ProjectedAsDto(OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(5))
                };
                dto.Especie = new EspecieRecebimentoDto { Codigo = new Dinheiro().Codigo };
                dto.Valor = suprimento.Valor;
                dto.Ativo = true;

                var usuario = _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario);

                // Morfar turns the dto into a TurnoLancamento tied to the parsed company Id and
                // the user's Id.
                var lancamento = TurnoLancamentoProjection.Morfar(dto, new MongoDB.Bson.ObjectId(usuarioIdentity.IdEmpresa), usuario.Id);

                _turnoLancamentoRepositoryWrite.Add(lancamento);

                var geradorImpresso = new GeradorImpressoTurnoService(suprimento.LarguraImpressoMobile == LarguraImpressoMobile._58cm);

                var conteudoManad = new List<string>();
                conteudoManad.AddRange(geradorImpresso.RetornarImpressoSuprimentoSangria(suprimento.Valor, "SUPRIMENTO", string.Empty, usuarioIdentity.NomeUsuario));

                var relatorioMobile = new Impressao();

                foreach (var l in conteudoManad)
                    relatorioMobile.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(l).ComDestaque().IsCentralizado()));

                var relatorio = GerarPdf(relatorioMobile.Informacoes, suprimento.LarguraImpressoMobile);

                relatorioMobile.RelatorioBase64 = Convert.ToBase64String(ExportPdfToPng(relatorio));
                relatorioMobile.RelatorioBase64Pdf = ExportPdfToBase64(relatorio);

                result.Data = relatorioMobile;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Works like RegistrarSuprimento, but with origin code 4, a species taken from the
        /// request, an observation, and a SANGRIA receipt.
        /// </summary>
        public ApiData<Impressao> RegistrarSangria(TurnoSangriaMobileDto sangria, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<Impressao>();
            try
            {
                var dto = new TurnoLancamentoDto
                {
                    DataHora = DateTime.Now,
                    OrigemLancamento = OrigemLancamentoTurnoProjection.ProjectedAsDto(OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(4))
                };
                // The species is Dinheiro when the Especie text contains "dinheiro" in any letter
                // case, and Cheque otherwise. For example, "Dinheiro" gives Dinheiro and "Pix"
                // gives Cheque. A null Especie throws and is returned as the error message.
                dto.Especie = sangria.Especie.ToLower().Contains("dinheiro") ? new EspecieRecebimentoDto { Codigo = new Dinheiro().Codigo } : new EspecieRecebimentoDto { Codigo = new Cheque().Codigo };
                dto.Valor = sangria.Valor;
                dto.Ativo = true;
                dto.Observacao = sangria.Observacao.ToStringEmptyWhenNull();

                var usuario = _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario);

                var lancamento = TurnoLancamentoProjection.Morfar(dto, new MongoDB.Bson.ObjectId(usuarioIdentity.IdEmpresa), usuario.Id);

                _turnoLancamentoRepositoryWrite.Add(lancamento);

                var geradorImpresso = new GeradorImpressoTurnoService(sangria.LarguraImpressoMobile == LarguraImpressoMobile._58cm);

                var conteudoManad = new List<string>();
                conteudoManad.AddRange(geradorImpresso.RetornarImpressoSuprimentoSangria(sangria.Valor, "SANGRIA", sangria.Observacao, usuarioIdentity.NomeUsuario));

                var relatorioMobile = new Impressao();

                foreach (var l in conteudoManad)
                    relatorioMobile.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(l).ComDestaque().IsCentralizado()));

                var relatorio = GerarPdf(relatorioMobile.Informacoes, sangria.LarguraImpressoMobile);

                relatorioMobile.RelatorioBase64 = Convert.ToBase64String(ExportPdfToPng(relatorio));
                relatorioMobile.RelatorioBase64Pdf = ExportPdfToBase64(relatorio);

                result.Data = relatorioMobile;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Only renders a SUPRIMENTO receipt and saves nothing. Unlike RegistrarSuprimento, its
        /// columns are highlighted but not centered.
        /// </summary>
        public ApiData<Impressao> ImprimirSuprimento(TurnoSuprimentoMobileDto suprimento, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<Impressao>();
            try
            {
                var geradorImpresso = new GeradorImpressoTurnoService(suprimento.LarguraImpressoMobile == LarguraImpressoMobile._58cm);

                var conteudoManad = new List<string>();
                conteudoManad.AddRange(geradorImpresso.RetornarImpressoSuprimentoSangria(suprimento.Valor, "SUPRIMENTO", string.Empty, usuarioIdentity.NomeUsuario));

                var relatorioMobile = new Impressao();

                foreach (var l in conteudoManad)
                    relatorioMobile.Add(InformacaoImpressao.Criar().Add(Coluna.Criar().ComTexto(l).ComDestaque()));

                var relatorio = GerarPdf(relatorioMobile.Informacoes, suprimento.LarguraImpressoMobile);

                relatorioMobile.RelatorioBase64 = Convert.ToBase64String(ExportPdfToPng(relatorio));
                relatorioMobile.RelatorioBase64Pdf = ExportPdfToBase64(relatorio);

                result.Data = relatorioMobile;
            }
            catch (Exception ex)
            {
                result.Exception = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// Lays out one label per line on a roll-paper page, using the text from each
        /// InformacaoImpressao's ToString. The report is returned without exporting it, so callers
        /// choose the output format.
        /// </summary>
        public static XtraReport GerarPdf(IEnumerable<InformacaoImpressao> informacoes, LarguraImpressoMobile larguraImpresso)
        {
            var enderecoLinha = informacoes.Select(x => x.ToString()).ToList();

            // The 58 option prints on a 60 mm page, and every other value on an 80 mm page, each
            // with 2 mm margins.
            float widthMm = larguraImpresso == LarguraImpressoMobile._58cm ? 60f : 80f;
            float marginMm = 2f;

            // Millimetres are converted to hundredths of an inch, XtraReport's default unit. For
            // 80 mm: 80 / 25.4 * 100 ≈ 314.96, so PageWidth is 314. The margin is 2 mm ≈ 7.87, so
            // 7. The content width is about 314.96 - 15.75 ≈ 299.2. For 60 mm the page is 236
            // wide.
            float widthPoints = (widthMm / 25.4f) * 100;
            float marginPoints = (marginMm / 25.4f) * 100;
            float contentWidth = widthPoints - (marginPoints * 2);

            // The fixed PageHeight of 3000 is 30 inches. The int casts truncate the width and the
            // margins.
            var report = new XtraReport
            {
                PaperKind = PaperKind.Custom,
                PageWidth = (int)widthPoints,
                PageHeight = 3000,
                RollPaper = true,
                Margins = new Margins((int)marginPoints, (int)marginPoints, (int)marginPoints, (int)marginPoints)
            };

            var detail = new DetailBand { HeightF = 20 };
            report.Bands.Add(detail);

            float currentY = 0;

            // Labels are stacked 20 units apart, so the third line starts at Y = 40. Each label
            // spans the full content width, and WordWrap lets long text break inside it.
            foreach (string linha in enderecoLinha)
            {
                var label = new XRLabel
                {
                    Text = linha,
                    BoundsF = new System.Drawing.RectangleF(0, currentY, contentWidth, 20),
                    WordWrap = true
                };
                detail.Controls.Add(label);
                currentY += 20;
            }

            return report;
        }

        /// <summary>
        /// The PDF is written to a memory stream rather than a file, and its bytes are returned as
        /// a Base64 string.
        /// </summary>
        public static String ExportPdfToBase64(XtraReport relatorio)
        {
            using (var ms = new MemoryStream())
            {
                relatorio.ExportToPdf(ms); // Exporta o relatório diretamente para ms sem precisar salvar em disco
                return Convert.ToBase64String(ms.ToArray()); // Converte para Base64
            }
        }

        /// <summary>
        /// Converte o relatório do DevExpress para imagem PNG
        /// </summary>
        private static byte[] ExportPdfToPng(XtraReport relatorio)
        {
            using (var memoryStream = new MemoryStream())
            {
                // Configura os parâmetros de exportação (DPI de 600)
                var options = new DevExpress.XtraPrinting.ImageExportOptions
                {
                    Resolution = 600,
                    Format = System.Drawing.Imaging.ImageFormat.Png
                };

                // The report is rendered to PNG with the options above and the bytes are returned.
                // Callers Base64-encode them into RelatorioBase64.
                relatorio.ExportToImage(memoryStream, options);

                return memoryStream.ToArray();
            }
        }

        #endregion
    }
}
