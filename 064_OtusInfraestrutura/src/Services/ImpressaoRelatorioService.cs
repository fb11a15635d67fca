/*
 * Builds receipts and report printouts and sends them to a preview window, the printer service in
 * _impressoraNaoFiscalService, a PDF sent by e-mail or WhatsApp, a CSV file, or the accountant
 * portal upload. Receipt calls start from a QuitadoDto. GerarRelatorioRecibo turns it into
 * DadosRelatorioRecibo, which goes into a receipt layout chosen by the 40-column and roll-width
 * settings. Report calls get a sub-report from the view model or from a GridControl found in the
 * view, and CriarRelatorio wraps it in a portrait, landscape or 40-column frame built on a worker
 * task. Previews first rescale the document by the Windows display scaling factor. Most settings
 * come from the static DadosSistema. The CSV path keeps state between calls: ExportarDadosCsv
 * stores the file name in _nomeRelatorio and CarregarContabilista fills Contabilistas, and the
 * send methods read both afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Printing.Core;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.DocumentViewer;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Printing;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Domain.Main.Factory;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Report.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Service.Plugins.IntegracaoTorre;
using MelriRa.Infrastructure.Crosscutting.Visitor;
using MelriRa.Infrastructure.Crosscutting.Wcf.Client.Enum;
using Newtonsoft.Json;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Reports.Interfaces;
using Otus.Infraestrutura.Reports.Models;
using WindowState = System.Windows.WindowState;

namespace Otus.Infraestrutura.Services
{
    public class ImpressaoRelatorioService : IImpressaoRelatorioService
    {
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly IWService _service;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        /// <summary>
        /// File name of the last CSV written by ExportarDadosCsv: the report title plus ".csv",
        /// with no directory. EnviarArquivoAsync, EnviarArquivoWhatsAppAsync and
        /// ObterEnvioEmailService() rebuild the full path from it, so they only work after an
        /// export has set it.
        /// </summary>
        private string _nomeRelatorio;
        /// <summary>
        /// The printer service receives the 40-column reports and receipts. The IWService is the
        /// channel for service calls such as the debt balance, e-mail settings and file history.
        /// The client configuration service is only passed on to the 40-column report builder.
        /// </summary>
        public ImpressaoRelatorioService(IImpressoraNaoFiscalService impressoraNaoFiscalService, IWService service, IConfiguracaoClientService configuracaoClientService)
        {
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _service = service;
            _configuracaoClientService = configuracaoClientService;
        }

        /// <summary>
        /// Wraps loose items in a QuitadoDto and reuses the QuitadoDto overload, adding the
        /// outstanding balance when the setting asks for it.
        /// </summary>
        public void ImprimirRecibo(IEnumerable<PagamentoRecebimentoDto> itens)
        {
            var saldoDevedor = 0.0m;

            // The balance is fetched for the person on the first item only. When the setting is
            // off, SaldoDevedor stays 0, and the receipt shows that value.
            if (DadosSistema.ConfiguracaoDto.Financeiro.ImprimirSaldoDevedorRecibo.Valor)
                saldoDevedor = _service.Canal<IRecebimentoModuleService, decimal>(service => service.ObterSaldoDevedor(itens.FirstOrDefault().Pessoa.Id));

            ImprimirRecibo(new QuitadoDto{ Parcelas = itens, SaldoDevedor = saldoDevedor});
        }

        /// <summary>
        /// Chooses among three outputs. A 40-column setting with one receipt per document prints
        /// one receipt per settled parcel. A 40-column setting without it prints one combined
        /// receipt. Without the 40-column setting, a full-page receipt opens in the preview window.
        /// </summary>
        public void ImprimirRecibo(QuitadoDto quitado)
        {
            // A null or empty Parcelas ends the call with no output and no message.
            if (!quitado.Parcelas.ToListEmptyWhenNull().Any()) { return; }

            if (DadosSistema.ConfiguracaoDto.Financeiro.ImprimirRecibo40Colunas.Valor)
            {
                if (DadosSistema.ConfiguracaoDto.Financeiro.ImprimirUmReciboPorDocumentoQuitado.Valor)
                {
                    // Only parcels whose Situacao.Codigo is 3 get their own receipt, and every one
                    // of them carries the same SaldoDevedor. If no parcel matches, nothing is
                    // printed.
                    foreach (var parcela in quitado.Parcelas.Where(x => x.Situacao.Codigo == 3))
                        _impressoraNaoFiscalService.Imprimir(ObterRelatorioRecibo40Colunas(parcela, quitado.SaldoDevedor));
                }
                else
                    _impressoraNaoFiscalService.Imprimir(ObterRelatorioRecibo40Colunas(quitado));
            }
            else
            {
                // The full-page path needs the receipt data inside a Parametros object.
                // Recibo.Processar() then produces the IReport that PreviewRelatorio displays.
                var parametro = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros()
                {
                    Objeto = GerarRelatorioRecibo(quitado)
                };

                PreviewRelatorio(new Recibo { Parametros = parametro }.Processar());
            }
        }

        /// <summary>
        /// Combined 40-column receipt for all parcels. Bobina80Mm selects the 79/80 mm layout, and
        /// every other roll size falls to the 56/57/58 mm layout. Both layouts take the left margin
        /// and RollPaper setting from DadosSistema.
        /// </summary>
        private IRelatorio ObterRelatorioRecibo40Colunas(QuitadoDto quitado)
        {
            if (DadosSistema.TamanhoBobina == TamanhoBobina.Bobina80Mm)
            {
                var parametro = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros()
                {
                    Objeto = GerarRelatorioRecibo(quitado)
                };

                return new Recibo79Mm80Mm(DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper) { Parametros = parametro };
            }
            else
            {
                var parametro = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros()
                {
                    Objeto = GerarRelatorioRecibo(quitado)
                };

                return new Recibo56Mm57Mm58Mm(DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper) { Parametros = parametro };
            }
        }

        /// <summary>
        /// Fills the receipt data from the whole set. The issuer comes from the logged-in company,
        /// the client and dates come from the first parcel, and the line items are the settled
        /// parcels.
        /// </summary>
        private DadosRelatorioRecibo GerarRelatorioRecibo(QuitadoDto quitado)
        {
            // Valor sums ValorQuitacao over every parcel, including ones that are left out of the
            // item list below. For example, parcels of 100, 50 and 20 where only the first two
            // have Situacao.Codigo 3 give Valor 170 and two listed lines.
            var dadosRelatorioRecibo = new DadosRelatorioRecibo
            {
                Valor = quitado.Parcelas.Sum(a => a.ValorQuitacao)
            };

            // Client name, document, settlement date and user all come from this first parcel, so
            // the receipt treats the set as belonging to one person. The same formatted document
            // is written to both CnpjCliente and CpfCliente.
            var primeiroItem = quitado.Parcelas.FirstOrDefault();

            dadosRelatorioRecibo.NomeEmitente = DadosSistema.EmpresaLogada.Nome;
            dadosRelatorioRecibo.CpfCnpjEmitente = DadosSistema.EmpresaLogada.CpfCnpjFormatado;
            dadosRelatorioRecibo.NomeCliente = primeiroItem.Pessoa.Nome;
            dadosRelatorioRecibo.CnpjCliente = primeiroItem.Pessoa.CpfCnpjFormatado;
            dadosRelatorioRecibo.CpfCliente = primeiroItem.Pessoa.CpfCnpjFormatado;
            dadosRelatorioRecibo.DataRecebimento = primeiroItem.DataQuitacao;
            dadosRelatorioRecibo.SaldoDevedor = quitado.SaldoDevedor;
            // Uppercases only the first character and keeps the rest unchanged: "maria" becomes
            // "Maria" and "jOAO" becomes "JOAO". A null or empty name gives an empty string.
            dadosRelatorioRecibo.NomeUsuario = string.IsNullOrEmpty(primeiroItem.NomeUsuario) ? string.Empty : primeiroItem.NomeUsuario.FirstOrDefault().ToString().ToUpper() + primeiroItem.NomeUsuario.Substring(1);
            // The receipt counts as a payment receipt when the first parcel is a PagamentoDto,
            // whatever the type of the other parcels.
            dadosRelatorioRecibo.IsPagamento = quitado.Parcelas.FirstOrDefault() is PagamentoDto;

            // Only parcels with Situacao.Codigo 3 become lines. Interest and fine are taken from
            // the RecebimentoDto view of the parcel and fall back to 0 when To<RecebimentoDto>()
            // yields null. A null Descricao becomes an empty string.
            foreach (var parcela in quitado.Parcelas.Where(x => x.Situacao.Codigo == 3))
            {
                dadosRelatorioRecibo.ParcelasQuitadas.Add(new DadosRelatorioParcela
                {
                    Documento = parcela.Documento,
                    Ordem = parcela.Ordem,
                    ValorQuitacao = parcela.ValorQuitacao,
                    Vencimento = parcela.DataVencimento,
                    Juro = parcela.To<RecebimentoDto>()?.ValorJuroQuitado ?? 0,
                    Multa = parcela.To<RecebimentoDto>()?.ValorMultaQuitado ?? 0,
                    Acrescimo = parcela.Acrescimo,
                    Desconto = parcela.Desconto,
                    Descricao = parcela.Descricao.ToStringEmptyWhenNull()
                });
            }

            return dadosRelatorioRecibo;
        }

        /// <summary>
        /// Same layout choice as the combined overload, but built from a single parcel.
        /// ImprimirRecibo calls it once per settled parcel.
        /// </summary>
        private IRelatorio ObterRelatorioRecibo40Colunas(PagamentoRecebimentoDto parcela, decimal saldoDevedor)
        {
            if (DadosSistema.TamanhoBobina == TamanhoBobina.Bobina80Mm)
            {
                var parametro = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros()
                {
                    Objeto = GerarRelatorioRecibo(parcela, saldoDevedor)
                };

                return new Recibo79Mm80Mm(DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper) { Parametros = parametro };
            }
            else
            {
                var parametro = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros()
                                {
                                    Objeto = GerarRelatorioRecibo(parcela, saldoDevedor)
                                };

                return new Recibo56Mm57Mm58Mm(DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper) { Parametros = parametro };
            }
        }

        /// <summary>
        /// Single-parcel version of the receipt data. Valor equals this parcel's ValorQuitacao, and
        /// ParcelasQuitadas holds exactly one line. No Situacao filter runs here, because the
        /// caller has already filtered.
        /// </summary>
        private DadosRelatorioRecibo GerarRelatorioRecibo(PagamentoRecebimentoDto parcela, decimal saldoDevedor)
        {
            var dadosRelatorioRecibo = new DadosRelatorioRecibo
            {
                Valor           = parcela.ValorQuitacao,
                NomeEmitente    = DadosSistema.EmpresaLogada.Nome,
                CpfCnpjEmitente = DadosSistema.EmpresaLogada.CpfCnpjFormatado,
                NomeCliente     = parcela.Pessoa.Nome,
                CnpjCliente     = parcela.Pessoa.CpfCnpjFormatado,
                CpfCliente      = parcela.Pessoa.CpfCnpjFormatado,
                DataRecebimento = parcela.DataQuitacao,
                SaldoDevedor    = saldoDevedor,
                NomeUsuario     = string.IsNullOrEmpty(parcela.NomeUsuario) ? string.Empty : parcela.NomeUsuario.FirstOrDefault().ToString().ToUpper() + parcela.NomeUsuario.Substring(1),
                IsPagamento     = parcela is PagamentoDto,
                ParcelasQuitadas =
                {
                    new DadosRelatorioParcela
                    {
                        Documento       = parcela.Documento,
                        Ordem           = parcela.Ordem,
                        ValorQuitacao   = parcela.ValorQuitacao,
                        Vencimento      = parcela.DataVencimento,
                        Juro            = parcela.To<RecebimentoDto>()?.ValorJuroQuitado ?? 0,
                        Multa           = parcela.To<RecebimentoDto>()?.ValorMultaQuitado ?? 0,
                        Acrescimo       = parcela.Acrescimo,
                        Desconto        = parcela.Desconto,
                        Descricao       = parcela.Descricao.ToStringEmptyWhenNull()
                    }
                }
            };

            return dadosRelatorioRecibo;
        }

        /// <summary>
        /// Shows the report in a maximized preview that belongs to the application's main window.
        /// Before that, it shrinks the document by the display scaling factor, once right away and
        /// once more after the pages are built.
        /// </summary>
        public void PreviewRelatorio(IReport relatorio)
        {
            // Runs first so that an already generated document is scaled before the preview opens.
            // Any failure inside it is swallowed and the preview goes ahead unscaled.
            AjustarEscalaParaDpi(relatorio);

            // The report must be an XtraReport here, because the next line reads PrintingSystem
            // from the cast result without a null check.
            var reportBase = relatorio as XtraReport;

            var printingSystem = reportBase.PrintingSystem;
            if (printingSystem != null)
            {
                // The variable is declared as null first so the lambda can refer to itself and
                // unsubscribe after its first run.
                EventHandler afterBuildPagesHandler = null;
                afterBuildPagesHandler = (s, e) =>
                {
                    try
                    {
                        var fatorEscalaDpi = ObterFatorEscalaWindows();
                        // At 100% display scaling (factor 1) or less, the document keeps its own
                        // scale.
                        if (fatorEscalaDpi <= 1)
                            return;

                        var document = printingSystem.Document;
                        if (document == null)
                            return;

                        // Example: at 150% scaling the factor is 1.5, so (1/1.5) × 0.93 = 0.62. At
                        // 125% it is 0.8 × 0.93 = 0.744.
                        var escalaCorrigida = (float)((1.0 / fatorEscalaDpi) * MargemSegurancaEscala);

                        // ScaleFactor is looked up by reflection and written only when the
                        // property exists and is writable. Errors are swallowed so the preview
                        // still opens.
                        var scaleFactorProp = document.GetType().GetProperty("ScaleFactor");
                        if (scaleFactorProp != null && scaleFactorProp.CanWrite)
                            scaleFactorProp.SetValue(document, escalaCorrigida, null);
                    }
                    catch
                    {
                    }

                    // Runs after the try/catch, so the handler removes itself whether or not the
                    // scaling worked. Later page rebuilds are then not rescaled by it.
                    printingSystem.AfterBuildPages -= afterBuildPagesHandler;
                };
                printingSystem.AfterBuildPages += afterBuildPagesHandler;
            }

            // PrintHelper owns the preview window; the only change made here is maximizing it.
            var win = PrintHelper.ShowPrintPreview(System.Windows.Application.Current.MainWindow, relatorio);
            win.WindowState = WindowState.Maximized;
        }

        /// <summary>
        /// Best-effort scaling of a report already built. It first tries the document's float
        /// ScaleFactor. If that is unavailable, it sets the page settings' integer PrintScale and
        /// rebuilds the document. Every exception is swallowed.
        /// </summary>
        private static void AjustarEscalaParaDpi(IReport relatorio)
        {
            try
            {
                var fatorEscalaDpi = ObterFatorEscalaWindows();
                // A factor of 1 or less means no scaling, and the method leaves the report
                // untouched.
                if (fatorEscalaDpi <= 1)
                    return;

                var reportBase = relatorio as XtraReport;
                // Non-XtraReport inputs and reports without a printing system are skipped.
                if (reportBase?.PrintingSystem == null)
                    return;

                const double margemSegurancaEscala = 0.93;
                // Uses the same 0.93 margin as MargemSegurancaEscala, declared locally. A factor
                // of 1.25 gives (1/1.25) × 0.93 = 0.744.
                var escalaCorrigida = (float)((1.0 / fatorEscalaDpi) * margemSegurancaEscala);

                var document = reportBase.PrintingSystem.Document;
                if (document != null)
                {
                    var scaleFactorProp = document.GetType().GetProperty("ScaleFactor");
                    // ScaleFactor is set only if it is a writable float. The early return skips
                    // the PrintScale fallback and the rebuild below.
                    if (scaleFactorProp != null && scaleFactorProp.CanWrite && scaleFactorProp.PropertyType == typeof(float))
                    {
                        scaleFactorProp.SetValue(document, escalaCorrigida, null);
                        return;
                    }
                }

                // The fallback path runs when there is no document yet or ScaleFactor does not fit
                // the checks above.
                var pageSettings = reportBase.PrintingSystem.PageSettings;
                if (pageSettings == null)
                    return;

                var printScaleProp = pageSettings.GetType().GetProperty("PrintScale");
                if (printScaleProp == null || !printScaleProp.CanWrite || printScaleProp.PropertyType != typeof(int))
                    return;

                // PrintScale is a percentage. Factor 1.5 gives 100/1.5 × 0.93 = 62.0, which rounds
                // to 62. Factor 1.25 gives 74.4, which rounds to 74. Midpoints round away from
                // zero.
                var printScaleCorrigido = (int)Math.Round((100.0 / fatorEscalaDpi) * margemSegurancaEscala, MidpointRounding.AwayFromZero);
                printScaleProp.SetValue(pageSettings, printScaleCorrigido, null);
                // The document is rebuilt so the new PrintScale takes effect on the pages.
                reportBase.CreateDocument(false);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Multiplier applied after undoing the display scale, so the scaled page comes out
        /// slightly smaller than 1/factor. Only the AfterBuildPages handler in PreviewRelatorio
        /// reads this constant.
        /// </summary>
        private const double MargemSegurancaEscala = 0.93;

        /// <summary>
        /// Returns the device pixels per WPF unit. It tries the main window's presentation source
        /// first, then the desktop's horizontal DPI, and falls back to 1.0 when both fail.
        /// </summary>
        private static double ObterFatorEscalaWindows()
        {
            try
            {
                var mainWindow = System.Windows.Application.Current?.MainWindow;
                if (mainWindow != null)
                {
                    var presentationSource = PresentationSource.FromVisual(mainWindow);
                    if (presentationSource?.CompositionTarget != null)
                    {
                        var matrix = presentationSource.CompositionTarget.TransformToDevice;
                        // M11 is the horizontal scale from WPF units to device pixels. At 150%
                        // display scaling it is 1.5.
                        return matrix.M11;
                    }
                }
            }
            catch
            {
            }

            try
            {
                using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
                {
                    // Desktop DPI relative to the 96 DPI baseline: 144 DPI gives 144/96 = 1.5.
                    // This path is used when there is no main window or it is not yet attached to
                    // a presentation source.
                    return graphics.DpiX / 96.0;
                }
            }
            catch
            {
            }

            // 1.0 makes every caller skip scaling.
            return 1.0;
        }

        /// <summary>
        /// Builds the receipt, writes it as a PDF to the temp folder, then builds and sends an
        /// e-mail with that PDF attached and confirms success. Any exception, including the ones
        /// thrown when the user cancels the e-mail dialog, is shown through HelperException.
        /// </summary>
        public async Task EnviarRecibo(QuitadoDto quitado)
        {
            try
            {
                // A null or empty set returns quietly before any e-mail work.
                if (!quitado.Parcelas.ToListEmptyWhenNull().Any()) { return; }

                IRelatorio relatorio;

                // Unlike printing, the 40-column path here always produces one combined receipt,
                // even when one receipt per document is configured.
                if (DadosSistema.ConfiguracaoDto.Financeiro.ImprimirRecibo40Colunas.Valor)
                    relatorio = ObterRelatorioRecibo40Colunas(quitado);
                else
                {
                    var parametro = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros()
                    {
                        Objeto = GerarRelatorioRecibo(quitado)
                    };

                    relatorio = (IRelatorio)new Recibo { Parametros = parametro }.Processar();
                }

                // A new GUID in the name keeps each export from overwriting an earlier file in the
                // shared temp folder.
                var nomeArquivo       = $"Recibo_{Guid.NewGuid()}.pdf";
                var caminhoTempGerado = Path.Combine(Path.GetTempPath(), nomeArquivo);

                // Password protection needs the setting on and at least 6 characters left in the
                // first parcel's CpfCnpj after RemoveCaracteresAlfanumerico. The open password is
                // CopiarTexto(6) of that same value. Shorter values export without a password.
                if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor &&
                    quitado.Parcelas.FirstOrDefault().Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
                    relatorio.Processar().ExportToPdf(caminhoTempGerado, new PdfExportOptions() { PasswordSecurityOptions = { OpenPassword = quitado.Parcelas.FirstOrDefault().Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6) } });
                else
                    relatorio.Processar().ExportToPdf(caminhoTempGerado);

                // The configured factory is registered as the current one, and Create() then hands
                // out the service that sends the message.
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(caminhoTempGerado, quitado, nomeArquivo));
                await EmailServiceFactory.Create().Enviar();

                DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!");
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Builds the SMTP sender for a receipt. The settings come from the receipt e-mail
        /// configuration, the recipient is the first parcel's person, and the body is the template
        /// with tags replaced. A dialog opens when sending is not automatic or no recipient is
        /// known. The boleto parameter is the path of the PDF to attach.
        /// </summary>
        private MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail.EnvioEmailServiceFactory ObterEnvioEmailService(string boleto, QuitadoDto quitado, string nomeArquivo)
        {
            var configuracoesEmail = ObterConfiguracoesEmail();
            // A hidden copy goes to the sending account only when EnviarCopiaRemetente is set;
            // otherwise an empty address is passed.
            var emailCopiaUsuario = configuracoesEmail.EnviarCopiaRemetente ? configuracoesEmail.UsuarioEmail : string.Empty;
            var pessoa = quitado.Parcelas.FirstOrDefault().Pessoa;
            // Uses the person's main billing e-mail address as the default recipient.
            var emailDestinatario = pessoa.EmailCobrancaPrincipal.Endereco;
            var anexos = new Lista<AnexoEmail>();
            var emailService = new MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail.EnvioEmailServiceFactory();

            // The attachment is added only when both its path and its display name are present.
            if (!HelperString.IsNullOrEmpty(boleto) && !HelperString.IsNullOrEmpty(nomeArquivo))
                anexos.Adicionar(new AnexoEmail(boleto, nomeArquivo));

            // Writes the filled body back into configuracoesEmail.ModeloEmail.Corpo, so the Email
            // built next already contains the parcel table and client name.
            PreencherCorpoEmail(configuracoesEmail.ModeloEmail, quitado);
            
            var email = new Email()
                                    .ComAssunto(configuracoesEmail.ModeloEmail.Assunto)
                                    .ComCorpo(configuracoesEmail.ModeloEmail.Corpo)
                                    .ComEmailResposta(configuracoesEmail.ModeloEmail.EmailParaResposta)
                                    .ComEmailDestinatario(emailDestinatario)
                                    .ComAnexos(anexos);

            // The dialog opens when automatic sending is off or there is no default address.
            // Cancelling it, or leaving it without a recipient, throws. The exception message
            // reaches the user through the caller's catch.
            if (!configuracoesEmail.EnviarEmailAutomaticamente || emailDestinatario.IsEmpty())
            {
                if (DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, email, new EnviarEmail()) != MessageBoxResult.OK)
                    throw new Exception("O e-mail não será enviado.");

                // Checks the Email object's recipient rather than the local variable, so whatever
                // address the dialog leaves on the Email is what gets validated.
                if (email.EmailDestinatario.IsNullOrEmpty())
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
            }

            // The sender is the configured account, the reply-to is the template's reply address,
            // and both use the company name as display name. Recipient, subject, body and
            // attachments are read from the Email object.
            emailService.SetarServidorSmtp(configuracoesEmail.ServidorSmtp)
            .SetarAssunto(email.Assunto)
            .SetarEmailCopiaOculta(emailCopiaUsuario, DadosSistema.EmpresaLogada.Nome)
            .SetarEmailRemetenteParaResposta(email.EmailResposta, DadosSistema.EmpresaLogada.Nome)
            .SetarEmailRemetente(configuracoesEmail.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
            .AdicionarDestinatarios(email.EmailDestinatario, pessoa.Nome)
            .SetarMensagem(email.Corpo)
            .SetarPorta(configuracoesEmail.PortaEmail)
            .SetarSenha(configuracoesEmail.SenhaEmail)
            .SetarUsaSsl(configuracoesEmail.UsaSsl)
            .SetarIgnorarCertificadoInvalido(configuracoesEmail.IgnorarCertificadoInvalido);

            foreach (var anexo in email.Anexos.Itens.Where(x => x.IsNotNull()))
                emailService.AdicionarAnexo(anexo.CaminhoArquivo, anexo.NomeArquivo);

            return emailService;
        }

        private ConfiguracaoEmailDto ObterConfiguracoesEmail()
        {
            // Blocks on the asynchronous call with .Result. A failure surfaces as an
            // AggregateException to the caller.
            return _service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailReciboAsync()).Result;
        }

        /// <summary>
        /// Renders the settled parcels as an HTML table with the Parcela report. It then replaces
        /// the template's client tag with the first parcel's person name and the table tag with
        /// that HTML.
        /// </summary>
        private void PreencherCorpoEmail(EmailModeloDto emailModelo, QuitadoDto quitado)
        {
            var stream = new MemoryStream();
            try
            {
                var parcelasReport = ObterDadosParcelaReport(quitado);
                Parcela .Criar()
                        .ComDadosParcelas(parcelasReport)
                        .Build()
                        .ExportToHtml(stream);

                // The export leaves the stream position at the end. Without rewinding, ReadToEnd
                // would return an empty table.
                stream.Seek(0, SeekOrigin.Begin);
                var tabelaParcelas = new StreamReader(stream).ReadToEnd();
                // Each tag is matched by its RetornarDescricao text, and every occurrence of it is
                // replaced.
                emailModelo.Corpo = emailModelo.Corpo
                                        .Replace(TagEmailModeloFinanceiro.ClienteFornecedor.RetornarDescricao(), quitado.Parcelas?.FirstOrDefault().Pessoa.Nome ?? string.Empty)
                                        .Replace(TagEmailModeloFinanceiro.TabelaParcelas.RetornarDescricao(), tabelaParcelas);
            }
            finally
            {
                // Closing the MemoryStream in finally also covers failures during export or
                // replacement.
                stream.Close();
            }
        }

        /// <summary>
        /// Only RecebimentoDto items with ValorQuitacao above 0 become table rows. A set made only
        /// of other types gives an empty table. The sequence is lazy and is built when the Parcela
        /// report reads it.
        /// </summary>
        private static IEnumerable<DadosParcelaReport> ObterDadosParcelaReport(QuitadoDto quitado)
        {
            return quitado.Parcelas.OfType<RecebimentoDto>().Where(x => x.ValorQuitacao > 0).Select(parcela => DadosParcelaReport.Criar()
                                                .ComValor(parcela.Valor)
                                                .ComDataEmissao(parcela.DataInclusao)
                                                .ComDataVencimento(parcela.DataVencimento)
                                                .ComDocumento(parcela.Documento)
                                                .ComJuro(parcela.Juro)
                                                .ComMulta(parcela.Multa)
                                                .ComOrdem(parcela.Ordem.ToString())
                                                .ComValorTotal(parcela.ValorTotal)
                                                .ComValorQuitacao(parcela.ValorQuitacao)
                                                .ComPessoaToText(parcela.Pessoa.NomeDocumentoToText));
        }

        /// <summary>
        /// Asks for the recipient's phone, builds the receipt as an in-memory PDF
        /// (password-protected on the same rule as EnviarRecibo), encodes it in base64, and shares
        /// it through WhatsApp. Errors are shown through HelperException.
        /// </summary>
        public async Task CompartilharReciboWhatsApp(QuitadoDto quitado)
        {
            try
            {
                // The phone is obtained first. A cancelled or empty choice ends the call before
                // any report is built.
                var telefone = RetornarNumeroWhatsAppDestinatario(quitado);
                if (string.IsNullOrEmpty(telefone)) { return; }

                if (!quitado.Parcelas.ToListEmptyWhenNull().Any())
                    return;

                IRelatorio relatorio;

                if (DadosSistema.ConfiguracaoDto.Financeiro.ImprimirRecibo40Colunas.Valor)
                    relatorio = ObterRelatorioRecibo40Colunas(quitado);
                else
                {
                    var parametro = new MelriRa.Infrastructure.Crosscutting.Report.Models.Parametros()
                                    {
                                        Objeto = GerarRelatorioRecibo(quitado)
                                    };

                    relatorio = (IRelatorio)new Recibo { Parametros = parametro }.Processar();
                }

                var nomeArquivo = $"Recibo_{Guid.NewGuid()}.pdf";
                // The PDF stays in memory and is sent as base64, so no temp file is written on
                // this path.
                var stream      = new MemoryStream();

                if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && 
                    quitado.Parcelas.FirstOrDefault().Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
                    relatorio.Processar().ExportToPdf(stream, new PdfExportOptions() { PasswordSecurityOptions = { OpenPassword = quitado.Parcelas.FirstOrDefault().Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6) } });
                else
                    relatorio.Processar().ExportToPdf(stream);

                // Wraps the base64 PDF with the GUID-based name and the receipt file type, to be
                // sent through the WhatsApp service.
                var dadosArquivo = DadosArquivoFtp.Criar().ComArquivoEnvio(
                                    Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(nomeArquivo).ComArquivoBase64(Convert.ToBase64String(stream.ToArray())))
                                    .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Recibo)
                                    .ComTipoArquivoCompartilhando("Recibo");
                var arquivos = new List<DadosArquivoFtp>();
                if (dadosArquivo.IsNotNull())
                    arquivos.Add(dadosArquivo);

                // The outcome is reported by the continuation inside CompartilharArquivosAsync.
                await CompartilharArquivosAsync(arquivos, telefone);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Reloads the first parcel's person from the service and collects candidate numbers: the
        /// WhatsApp number if set, then every mobile number, then the main phone if the list is
        /// still empty. Returns null when the user cancels.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario(QuitadoDto dto)
        {
            var pessoa = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(dto.Parcelas?.FirstOrDefault().Pessoa?.Id));
            var telefones = new List<TelefoneDto>();
            if (!string.IsNullOrEmpty(pessoa.TelefoneWhatsApp.Numero))
                telefones.Add(pessoa.TelefoneWhatsApp);

            // Mobile numbers are added without a check for empty numbers or duplicates of the
            // WhatsApp entry.
            telefones.AddRange(pessoa.Celulares);
            if (!telefones.Any())
                telefones.Add(pessoa.TelefonePrincipal);

            // With two or more candidates, for example a WhatsApp number and one mobile, a combo
            // box lists them by their ToText. The chosen Numero is returned directly, without the
            // free-text dialog; cancelling gives null.
            if (telefones.Count > 1)
                return DialogoFactory.MostrarDialogoComboBox("Informe o celular com DDD e número.", "WhatsApp", telefones, "ToText")?.Numero;

            var telefone = string.Empty;
            // At this point the list holds exactly one entry, because the main phone was added
            // when it was empty. Its number prefills the editable dialog.
            if (telefones.Count == 1)
                telefone = telefones.FirstOrDefault().Numero;

            if (DialogoFactory.MostrarDialogoEntradaString(ref telefone,
                    "WhatsApp", "Informe o celular com DDD e número.",
                    null, isPassword: false, editavel: true, valorOriginal: telefone) != MessageBoxResult.OK)
                return null;

            return telefone;
        }

        /// <summary>
        /// The message comes from the receipt message template when a reference is configured;
        /// otherwise the general WhatsApp message setting is used. The file and message are then
        /// shared, and the continuation reports the result.
        /// </summary>
        private async Task CompartilharArquivosAsync(IEnumerable<DadosArquivoFtp> arquivos, string telefone)
        {
            // The template lookup blocks on .Result. Only its Mensagem text is used.
            var mensagem = string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Financeiro.ModeloMensagemRecibo.Referencia)
                ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                : DadosSistema
                .GetService()
                .Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(service => service.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Financeiro?.ModeloMensagemRecibo?.Referencia)).Result.Mensagem;


            await WhatsAppService.Criar()
                                    .ComProxy(DadosSistema.ObterProxy())
                                    .ComTelefone(telefone)
                                    .ComArquivos(arquivos)
                                    .ComMensagemWhatsApp(mensagem)
                                    .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                                    .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                                    .Compartilhar()
                                    .ContinueWith(task =>
                                    {
                                        // A faulted share shows the exception. A non-empty result
                                        // string is shown as-is. An empty result is treated as
                                        // success and names the phone.
                                        if (task.IsFaulted)
                                            HelperException.ShowLastException(task.Exception);
                                        else if (!string.IsNullOrEmpty(task.Result))
                                            DialogoFactory.MostrarDialogoConfirma(task.Result);
                                        else
                                            DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}");
                                    });
        }

        /// <summary>
        /// Asks once whether to add header and footer, then previews the grid found by the view
        /// model's tag. When a second tag is given, it previews that grid too, in a separate window
        /// with the same framing.
        /// </summary>
        public async Task ImprimirRelatorioComGridControl(IViewModelImprimirGrid viewModel, FrameworkElement view, string tagSegundoGrid = null)
        {
            if (viewModel.IsNull())
                return;

            // The single answer applies to both grids. Any answer other than Yes gives the
            // frameless version.
            var resultado = DialogoFactory.MostrarDialogoSimNao("Criar impresso com cabeçalho e rodapé?");
            IReport relatorio;
            if (resultado == MessageBoxResult.Yes)
                relatorio = await CriarRelatorio(ObterSubReportGridControl(viewModel, view), viewModel.TituloRelatorio, viewModel.SubTituloRelatorio, viewModel.Retrato);
            else
                relatorio = await CriarRelatorioSemCabecalhoERodape(ObterSubReportGridControl(viewModel, view), viewModel.Retrato);

            PreviewRelatorio(relatorio);

            // The second preview opens only after the first PreviewRelatorio call returns.
            if (!string.IsNullOrEmpty(tagSegundoGrid))
            {
                if (resultado == MessageBoxResult.Yes)
                    relatorio = await CriarRelatorio(ObterSubReportGridControl(viewModel, view, tagSegundoGrid), viewModel.TituloRelatorio, viewModel.SubTituloRelatorio, viewModel.Retrato);
                else
                    relatorio = await CriarRelatorioSemCabecalhoERodape(ObterSubReportGridControl(viewModel, view, tagSegundoGrid), viewModel.Retrato);

                PreviewRelatorio(relatorio);
            }
        }

        public XtraReport ObterSubReportGridControl(IViewModelImprimirGrid viewModel, FrameworkElement view, string tagSegundoGrid = null)
        {
            return ObterRelatorioGrid(ObterGrid(viewModel, view, tagSegundoGrid));
        }

        /// <summary>
        /// Walks the visual tree of the view, looking for a GridControl whose tag matches the
        /// second-grid tag if given, otherwise the view model's TagProperty. The visitor's Property
        /// holds what it found.
        /// </summary>
        private GridControl ObterGrid(IViewModelImprimirGrid viewModelImprimir, FrameworkElement view, string tagSegundoGrid = null)
        {
            var visitorGridControl = !string.IsNullOrEmpty(tagSegundoGrid) ? new FrameworkElementVisitor<GridControl>(tagSegundoGrid) : new FrameworkElementVisitor<GridControl>(viewModelImprimir.TagProperty);
            Visitor.Visit(view, visitorGridControl);
            return visitorGridControl.Property;
        }

        private XtraReport ObterRelatorioGrid(GridControl gridControl)
        {
            // A4 landscape with zero margins, Segoe UI 9 pt and pixel units. This blank report
            // becomes the sub-report that the framing reports wrap.
            var relatorio = new XtraReport { Landscape = true, PaperKind = PaperKind.A4, Margins = new Margins(0, 0, 0, 0), Font = new Font("Segoe UI", 9F), ReportUnit = ReportUnit.Pixels };

            try
            {
                // Generate expects a TableView. When the grid's view is another type, or
                // generation throws, the exception is swallowed and the empty report is returned.
                relatorio.Generate(gridControl.View as TableView);
            }
            catch (Exception)
            {
            }
            
            return relatorio;
        }

        /// <summary>
        /// Builds the framed report on a worker task. quarentaColunas is checked first and wins
        /// over retrato. Only the 40-column frame gets _configuracaoClientService. Each frame
        /// receives the sub-report, the logged-in company, title and subtitle.
        /// </summary>
        private async Task<IReport> CriarRelatorio(XtraReport subReport, string titulo, string subtitulo, bool retrato, bool quarentaColunas = false)
        {
            return quarentaColunas
                ? await Task.Factory.StartNew(() => { return Relatorio40Colunas.Criar().ComSubReport(subReport).ComEmpresa(DadosSistema.EmpresaLogada).ComConfiguracaoClientService(_configuracaoClientService).ComTitulo(titulo).ComSubTitulo(subtitulo).Build(); })
                : retrato
                ? await Task.Factory.StartNew(() => { return RelatorioRetrato.Criar().ComSubReport(subReport).ComEmpresa(DadosSistema.EmpresaLogada).ComTitulo(titulo).ComSubTitulo(subtitulo).Build(); })
                : await Task.Factory.StartNew(() => { return RelatorioPaisagem.Criar().ComSubReport(subReport).ComEmpresa(DadosSistema.EmpresaLogada).ComTitulo(titulo).ComSubTitulo(subtitulo).Build(); });
        }

        /// <summary>
        /// Frameless counterpart of CriarRelatorio: the sub-report goes into a portrait or
        /// landscape wrapper without company, title or subtitle.
        /// </summary>
        private async Task<IReport> CriarRelatorioSemCabecalhoERodape(XtraReport subReport, bool retrato)
        {
            return retrato
            ? await Task.Factory.StartNew(() => { return RelatorioRetratoSemCabecalhoERodape.Criar().ComSubReport(subReport).Build(); })
            : await Task.Factory.StartNew(() => { return RelatorioPaisagemSemCabecalhoERodape.Criar().ComSubReport(subReport).Build(); });
        }

        /// <summary>
        /// Finds the grid and the tab control in the view and builds an in-tab preview. The tab
        /// control is always found by the view model's TagProperty, while the grid may use the
        /// second tag.
        /// </summary>
        public XtraReport ObterSubReportDxTabControl(IViewModelImprimirGrid viewModel, FrameworkElement view, string tagSegundoGrid = null)
        {
            return ObterRelatorioGrid(ObterGrid(viewModel, view, tagSegundoGrid), ObterDXTabControl(viewModel, view));
        }

        private DXTabControl ObterDXTabControl(IViewModelImprimirGrid viewModelImprimir, FrameworkElement view)
        {
            var visitorDXTabControl = new FrameworkElementVisitor<DXTabControl>(viewModelImprimir.TagProperty);
            Visitor.Visit(view, visitorDXTabControl);
            return visitorDXTabControl.Property;
        }

        /// <summary>
        /// Adds a closable "Preview" tab, selected at once, to the tab control. The tab shows a
        /// DocumentPreviewControl fed by a PrintableControlLink over the grid's view. The
        /// XtraReport created here is returned unchanged and empty; the visible output lives in the
        /// tab.
        /// </summary>
        private XtraReport ObterRelatorioGrid(GridControl gridControl, DXTabControl tabControl)
        {
            var relatorio = new XtraReport { Landscape = true, PaperKind = PaperKind.A4, Margins = new Margins(0, 0, 0, 0), Font = new Font("Segoe UI", 9F), ReportUnit = ReportUnit.Pixels };

            try
            {
                // The link is stored both as the tab's Tag and as the preview's DocumentSource, so
                // the tab keeps a reference to what it displays.
                var printableControlLink = new PrintableControlLink(gridControl.View);
                var tabItemPreview = new DXTabItem 
                                    {  AllowHide    = DevExpress.Utils.DefaultBoolean.True,
                                        Header      = "Preview", 
                                        Tag         = printableControlLink, 
                                        Content     = new DocumentPreviewControl { DocumentSource = printableControlLink } };

                tabControl.Items.Add(tabItemPreview);
                tabControl.SelectedItem = tabItemPreview;

                // The document is created after the tab is added and selected, so the preview
                // shows it once it is built.
                printableControlLink.CreateDocument(false);
            }
            catch (Exception)
            {

            }

            // Failures in building the tab are swallowed, and the caller still gets the blank
            // report.
            return relatorio;
        }

        /// <summary>
        /// Confirms with the user, lets them name the report (adding the period when one can be
        /// found), builds it with header and footer, and uploads it as a PDF. The upload is then
        /// recorded in the file history. The loader is shown for the whole flow, including dialogs,
        /// and is hidden in finally.
        /// </summary>
        public async void EnviarPortalContador(IViewModelItemImprimirRelatorio viewModel)
        {
            if (viewModel.IsNull())
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Deseja enviar o relatório para o portal do contador?") != MessageBoxResult.Yes)
                return;

            LoaderProcessoService.MostrarLoader("Enviando relatório...");
            try
            {
                var nomeRelatorio = viewModel.TituloRelatorio;
                // When the view model carries a period, MontarNomeComPeriodo builds the suggested
                // name from the title and the period's start and end.
                if (PeriodoHelper.TentarObterPeriodo(viewModel, out var inicio, out var fim))
                    nomeRelatorio = PeriodoHelper.MontarNomeComPeriodo(nomeRelatorio, inicio, fim);

                // Cancelling the naming dialog returns, and the finally block still hides the
                // loader.
                if (DialogoFactory.MostrarDialogoEntradaString(
                        valor: ref nomeRelatorio,
                        titulo: "Nome do relatório",
                        mensagem: "Defina com que nome o relatório será apresentado ao contador",
                        editavel: true,
                        valorOriginal: nomeRelatorio
                    ) != MessageBoxResult.OK)
                    return;

                var relatorio = await viewModel.ObterRelatorio();

                // The upload always uses the header-and-footer frame in portrait or landscape,
                // never the 40-column or frameless variants.
                var relatorioProcessado = await CriarRelatorio(relatorio, viewModel.TituloRelatorio, viewModel.SubTituloRelatorio, viewModel.Retrato);

                // The processed report is cast to XtraReport so it can be exported as a PDF to
                // memory.
                MemoryStream stream = new MemoryStream();
                ((XtraReport)relatorioProcessado).ExportToPdf(stream);
                byte[] pdfBytes = stream.ToArray();

                string empresa = DadosSistema.ConfiguracaoDto.Geral.EmpresaRelacionadaZenrizoContabil.Valor;
                var guid = Guid.NewGuid();
                var service                 = new ApiZenrizoContabilService(
                                            DadosSistema.ConfiguracaoDto.Geral.TokenZenrizoContabil.Valor,
                                            DadosSistema.ObterProxy());

                // Each upload gets a fresh GUID reference. Path.GetExtension(".pdf") returns
                // ".pdf", so the description is the chosen name followed by ".pdf".
                var relatorioDto = RelatorioZenrizoContabil.Criar().ComReferencia(guid.ToString()).ComEmpresaRelacionada(empresa).ComDataEmitido(DateTime.Now).ComDescricao(nomeRelatorio + Path.GetExtension(".pdf")).ComFile(HelperImage.ImageToBase64(pdfBytes));
                await service.Post<RetornoRelatorioZenrizoContabil>(relatorioDto.EndPoint, relatorioDto).ContinueWith(task =>
                {
                    // A faulted post shows the exception and returns before the history entry is
                    // saved.
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    // When the status is "205", the limite_mensal text from the response is shown.
                    // The flow then still saves the history entry and shows the success message.
                    if (task.Result.status.Equals("205"))
                        DialogoFactory.MostrarDialogoConfirma(task.Result.limite_mensal);

                    // The whole string passed to GetExtension starts with its only dot, so it
                    // comes back unchanged. The history name becomes the chosen name plus ".pdf
                    // (Enviado pelo módulo Relatórios)".
                    _service.Canal<IGestaoPainelContabilModuleService>(x => x.SalvarHistoricoArquivo(new ArquivoZenrizoContabilDto()
                    {
                        Data = DateTime.Now,
                        Tipo = TipoArquivoPainelContabil.ArquivoRelatorio,
                        NomeArquivo = nomeRelatorio + Path.GetExtension(".pdf (Enviado pelo módulo Relatórios)"),
                        NomeUsuario = DadosSistema.NomeUsuario
                    }));
                    DialogoFactory.MostrarDialogoConfirma(("Relatório enviado com sucesso!"));
                });
            }
            catch (Exception e)  
            {
                // Shows the inner exception's message when there is one, otherwise the exception's
                // own message.
                DialogoFactory.MostrarDialogoConfirma(e.InnerException?.Message ?? e.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();

            }
        }

        /// <summary>
        /// Writes the view model's rows as a CSV under the program directory's Impressos folder for
        /// the logged-in company's CpfCnpj. Then it asks, in order, whether to upload the file to
        /// the portal (only when the setting allows it), whether to send it to the accountant, or
        /// whether to open the folder.
        /// </summary>
        public async void ExportarDadosCsv(IViewModelItemImprimirRelatorio viewModel)
        {
            if (viewModel.IsNull())
                return;

            LoaderProcessoService.MostrarLoader("Exportando relatório...");
            try
            {
                // The view model must implement IRelatorioExportarDadosCsv. An empty result makes
                // ExportToCsv throw, and the catch shows that message.
                var listaExportar = await viewModel.To<IRelatorioExportarDadosCsv>().ExportarDadosCsv();
                // Stored in the field so the later send methods can find the same file.
                _nomeRelatorio = viewModel.TituloRelatorio + Path.GetExtension(".csv");
                // The folder path is built from DadosSistema.DiretorioSistema, "Impressos" and the
                // company's CpfCnpj. It is created on first use.
                if (!Directory.Exists(Path.Combine(ConstantesDeNomes.DiretorioSistema, "Impressos", DadosSistema.EmpresaLogada.CpfCnpj)))
                    Directory.CreateDirectory(Path.Combine(ConstantesDeNomes.DiretorioSistema, "Impressos", DadosSistema.EmpresaLogada.CpfCnpj));

                SaveToCsvFile(listaExportar, Path.Combine(Path.Combine(ConstantesDeNomes.DiretorioSistema, "Impressos", DadosSistema.EmpresaLogada.CpfCnpj), _nomeRelatorio));

                // When the portal setting is off, or the user answers No, the flow moves on to the
                // "send to the accountant" question.
                if (DadosSistema.ConfiguracaoDto.Geral.PermitirEnvioDeArquivosFiscaisZenrizoContabil.Valor &&
                    DialogoFactory.MostrarDialogoSimNao("Enviar o arquivo para o portal do contador?") == MessageBoxResult.Yes)
                {
                    // StartNew with an async lambda yields a Task<Task>. Awaiting it waits only
                    // until the inner upload has started, and the upload reports success or
                    // failure in its own continuation.
                    await Task.Factory.StartNew(async () =>
                    {
                        await EnviarArquivoAsync().ContinueWith(task =>
                        {
                            if (task.IsFaulted)
                                HelperException.ShowLastException(task.Exception);
                            else
                                DialogoFactory.MostrarDialogoConfirma("Arquivo enviado com sucesso!");
                        });
                    });
                }
                else if (DialogoFactory.MostrarDialogoSimNao("Enviar o arquivo para o contador?") == MessageBoxResult.Yes)
                {
                    // Starts loading the accountant contacts into Contabilistas without waiting.
                    // The WhatsApp and e-mail senders read their first entry to prefill the
                    // recipient.
                    CarregarContabilista();
                    // Yes selects WhatsApp, No selects e-mail, and Cancel ends the flow.
                    var resultado = DialogoFactory.MostrarDialogoEnviarEmailCompartilharWhatsApp($"Escolha o tipo de envio.");
                    if (resultado == MessageBoxResult.Yes)
                    {
                        await Task.Factory.StartNew(async () =>
                        {
                            await EnviarArquivoWhatsAppAsync().ContinueWith(task =>
                            {
                                if (task.IsFaulted)
                                    HelperException.ShowLastException(task.Exception);
                            });
                        });
                    }
                    else if (resultado == MessageBoxResult.No)
                    {
                        await Task.Factory.StartNew(async () =>
                        {
                            await EnviarArquivoEmailAsync().ContinueWith(task =>
                            {
                                if (task.IsFaulted)
                                    HelperException.ShowLastException(task.Exception);
                                else
                                    DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!");
                            });
                        });
                    }
                    else if (resultado == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
                else if (DialogoFactory.MostrarDialogoSimNao($"Arquivo '{_nomeRelatorio}' gerado com sucesso. Abrir o diretório?") == MessageBoxResult.Yes)
                {
                    // Opens Explorer on the export folder. The path is quoted so spaces in it keep
                    // it as one argument.
                    Process.Start("explorer.exe", $"\"{Path.Combine(ConstantesDeNomes.DiretorioSistema, "Impressos", DadosSistema.EmpresaLogada.CpfCnpj)}\"");
                }
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.InnerException?.Message ?? e.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Writes the CSV text with Encoding.UTF8, which puts a UTF-8 byte-order mark before the
        /// text. An existing file of the same name is replaced.
        /// </summary>
        public static void SaveToCsvFile(IEnumerable<object> data, string filePath)
        {
            var csv = ExportToCsv(data);
            File.WriteAllText(filePath, csv, Encoding.UTF8);
        }

        /// <summary>
        /// Turns each object into a property-name-to-value map through a JSON round trip. The
        /// header row is the union of all keys in first-seen order, and each row has one field per
        /// header, separated by ";".
        /// </summary>
        public static string ExportToCsv(IEnumerable<object> data)
        {
            // A null or empty input throws ArgumentException.
            if (data == null || !data.Any())
                throw new ArgumentException("A coleção de dados está vazia.");

            // The JSON names become the column names, and JSON conversion rules apply. Date
            // strings are parsed back into DateTime by default and printed with the current
            // culture. Nested objects print as JSON text.
            var adoptedData = data
                                .Select(item => JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonConvert.SerializeObject(item)))
                                .ToList();

            if (!adoptedData.Any())
                throw new ArgumentException("Não foi possível extrair dados dos objetos fornecidos.");

            // Example: rows {A:1,B:2} and {B:3,C:4} give the header "A;B;C" and the rows "1;2;"
            // and ";3;4".
            var headers = adoptedData
                            .SelectMany(dict => dict.Keys)
                            .Distinct()
                            .ToList();

            StringBuilder csvBuilder = new StringBuilder();

            csvBuilder.AppendLine(string.Join(";", headers));

            foreach (var dict in adoptedData)
            {
                // A key missing from a row and a null value both give an empty field, and every
                // value goes through EscapeCsv.
                var row = headers.Select(header =>
                {
                    if (!dict.ContainsKey(header))
                        return string.Empty;

                    var value = dict[header]?.ToString() ?? string.Empty;
                    return EscapeCsv(value);
                });

                csvBuilder.AppendLine(string.Join(";", row));
            }

            return csvBuilder.ToString();
        }

        private static string EscapeCsv(string value)
        {
            // Fields containing ";", ",", a double quote or a line feed are quoted, and inner
            // quotes are doubled: the value He said "hi" becomes "He said ""hi""". Other values
            // are written as they are.
            if (value.Contains(";") || value.Contains(",") || value.Contains("\"") || value.Contains("\n"))
            {
                value = value.Replace("\"", "\"\"");
                return $"\"{value}\"";
            }

            return value;
        }

        /// <summary>
        /// Uploads the exported CSV to the portal as base64 and records it in the file history.
        /// Missing token or company settings throw a message that tells where to configure them.
        /// </summary>
        private async Task EnviarArquivoAsync()
        {
            if (DadosSistema.ConfiguracaoDto.Geral.TokenZenrizoContabil.Valor.IsNullOrEmpty() ||
                DadosSistema.ConfiguracaoDto.Geral.EmpresaRelacionadaZenrizoContabil.Valor.IsNullOrEmpty())
                throw new Exception("Credenciais não informadas!\nPara configurar acesse Auxiliares > Configurações > Geral > Portal do contador");

            string token = DadosSistema.ConfiguracaoDto.Geral.TokenZenrizoContabil.Valor;
            string empresa = DadosSistema.ConfiguracaoDto.Geral.EmpresaRelacionadaZenrizoContabil.Valor;
            Guid g = Guid.NewGuid();
            // The file is read before the loader is shown. A missing file throws here, before any
            // request is made.
            string file = Convert.ToBase64String(File.ReadAllBytes(Path.Combine(Path.Combine(ConstantesDeNomes.DiretorioSistema, "Impressos", DadosSistema.EmpresaLogada.CpfCnpj), _nomeRelatorio)));

            try
            {
                LoaderProcessoService.MostrarLoader("Enviando relatório...");
                var service = new ApiZenrizoContabilService(
                                    token,
                                    DadosSistema.ObterProxy());

                // The description rebuilds the same file name, for example "Vendas" plus ".csv"
                // gives "Vendas.csv". Each upload gets a new GUID reference.
                var relatorioDto = RelatorioZenrizoContabil.Criar()
                                        .ComReferencia(g.ToString())
                                        .ComEmpresaRelacionada(empresa)
                                        .ComDataEmitido(DateTime.Now)
                                        .ComDescricao(Path.GetFileNameWithoutExtension(_nomeRelatorio) + Path.GetExtension(_nomeRelatorio))
                                        .ComFile(file);

                await service.Post<RetornoRelatorioZenrizoContabil>(relatorioDto.EndPoint, relatorioDto).ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    // As in EnviarPortalContador, a "205" status shows limite_mensal, and the
                    // history entry is saved anyway.
                    if (task.Result.status.Equals("205"))
                        DialogoFactory.MostrarDialogoConfirma(task.Result.limite_mensal);

                    // History is saved as RelatorioCsv, the type used for CSV exports, through the
                    // public SalvarHistoricoArquivo.
                    SalvarHistoricoArquivo(new ArquivoZenrizoContabilDto()
                    {
                        Data = DateTime.Now,
                        Tipo = TipoArquivoPainelContabil.RelatorioCsv,
                        NomeArquivo = Path.GetFileNameWithoutExtension(_nomeRelatorio) + Path.GetExtension(_nomeRelatorio),
                        NomeUsuario = DadosSistema.NomeUsuario
                    });
                });
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Records an uploaded file in the accounting panel history through the service from
        /// DadosSistema.GetService(), not the injected _service.
        /// </summary>
        public void SalvarHistoricoArquivo(ArquivoZenrizoContabilDto arquivoZenrizoContabilDto)
        {
            DadosSistema.GetService().Canal<IGestaoPainelContabilModuleService>(x => x.SalvarHistoricoArquivo(arquivoZenrizoContabilDto));
        }

        /// <summary>
        /// Asks for the active people registered as Contabilista. When that task completes without
        /// fault, Contabilistas is replaced with its result; a faulted task leaves the property as
        /// it was.
        /// </summary>
        private void CarregarContabilista()
        {
            DadosSistema.GetService().Canal<IPessoaModuleService, Task<IEnumerable<PessoaDto>>>(x =>
                x.ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro.Contabilista).ContinueWith(task =>
                {
                    if (task.IsFaulted)
                        return;

                    Contabilistas = new List<PessoaDto>(task.Result);
                }) as Task<IEnumerable<PessoaDto>>);
        }

        /// <summary>
        /// Accountant contacts filled by CarregarContabilista. The WhatsApp and e-mail senders read
        /// only the first entry, to prefill the recipient.
        /// </summary>
        public IEnumerable<PessoaDto> Contabilistas { get; set; }
        /// <summary>
        /// Shares the exported CSV through WhatsApp. The number dialog is prefilled with the first
        /// accountant's WhatsApp number. The message names the logged-in company.
        /// </summary>
        private async Task EnviarArquivoWhatsAppAsync()
        {
            var file = Convert.ToBase64String(File.ReadAllBytes(Path.Combine(Path.Combine(ConstantesDeNomes.DiretorioSistema, "Impressos", DadosSistema.EmpresaLogada.CpfCnpj), _nomeRelatorio)));
            var arquivo = DadosArquivoFtp.Criar().ComArquivoEnvio(
                                Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(_nomeRelatorio).ComArquivoBase64(file))
                                .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.RelatorioCSV)
                                .ComTipoArquivoCompartilhando("Relatório CSV");
            var arquivos = new List<DadosArquivoFtp>()
            {
                arquivo
            };

            // Null when there is no accountant or no WhatsApp number, and the dialog then opens
            // empty.
            var telefone = Contabilistas.FirstOrDefault()?.TelefoneWhatsApp?.Numero;
            if (DialogoFactory.MostrarDialogoEntradaString(ref telefone,
                "WhatsApp", "Informe o celular com DDD e número.",
                null, isPassword: false, editavel: true, valorOriginal: telefone) != MessageBoxResult.OK)
                return;

            // Cancelling returns quietly, but confirming with an empty number throws. The caller's
            // continuation shows that exception.
            if (string.IsNullOrEmpty(telefone))
                throw new Exception("Não será compartilhado. Telefone não informado.");

            await WhatsAppService.Criar()
                                    .ComProxy(DadosSistema.ObterProxy())
                                    .ComTelefone(telefone)
                                    .ComMensagemWhatsApp($"Relatório de: {DadosSistema.EmpresaLogada.Nome}")
                                    .ComArquivos(arquivos)
                                    .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                                    .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                                    .Compartilhar()
                                    .ContinueWith(task =>
                                    {
                                        if (task.IsFaulted)
                                            HelperException.ShowLastException(task.Exception);
                                        else if (!string.IsNullOrEmpty(task.Result))
                                            DialogoFactory.MostrarDialogoConfirma(task.Result);
                                        else
                                            DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}");
                                    });
        }

        /// <summary>
        /// Sends the CSV by e-mail and disposes of the service in a continuation, which runs
        /// whether sending succeeds or fails. Exceptions from building the message, such as a
        /// cancelled dialog, propagate to the caller.
        /// </summary>
        private async Task EnviarArquivoEmailAsync()
        {
            EmailServiceFactory.SetCurrent(ObterEnvioEmailService());
            var service = EmailServiceFactory.Create();

            await service.Enviar().ContinueWith(task =>
            {
                service.Dispose();
            });
        }

        /// <summary>
        /// Builds the SMTP sender for the CSV. It requires an SMTP server in the general e-mail
        /// settings, addresses the first accountant's main e-mail, and attaches the exported file.
        /// The same dialog rules as the receipt e-mail apply.
        /// </summary>
        private MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail.EnvioEmailServiceFactory ObterEnvioEmailService()
        {
            var configuracoesEmail = DadosSistema.GetService().Canal<IConfiguracaoModuleService, ConfiguracaoEmailDto>(x => x.ObterConfiguracaoEmail());

            // Without a server the method throws a message that tells where to configure it,
            // before any dialog opens.
            if (string.IsNullOrEmpty(configuracoesEmail.ServidorSmtp))
                throw new Exception("Acesse Configurações/Auxiliar para configurar os dados do servidor de envio de e-mail.");

            var emailCopiaUsuario = configuracoesEmail.EnviarCopiaRemetente ? configuracoesEmail.UsuarioEmail : string.Empty;
            var emailDestinatario = Contabilistas.FirstOrDefault()?.EmailPrincipal?.Endereco;
            var anexos = new Lista<AnexoEmail>();
            var emailService = new MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail.EnvioEmailServiceFactory();

            anexos.Adicionar(new AnexoEmail(Path.Combine(Path.Combine(ConstantesDeNomes.DiretorioSistema, "Impressos", DadosSistema.EmpresaLogada.CpfCnpj), _nomeRelatorio), _nomeRelatorio));

            // The HTML body lists the company name and formatted CNPJ and the copy address. That
            // address is empty when copies to the sender are disabled.
            var email = new Email().ComAssunto($"Relatório do cliente: {DadosSistema.EmpresaLogada.Nome}")
                    .ComCorpo($"Empresa: {DadosSistema.EmpresaLogada.Nome}</b><br/>CNPJ: {DadosSistema.EmpresaLogada.CpfCnpjFormatado}</b><br/>Email de: <b>{emailCopiaUsuario}")
                    .ComEmailResposta(configuracoesEmail.UsuarioEmail)
                    .ComEmailDestinatario(emailDestinatario)
                    .ComAnexos(anexos);

            // Same rule as the receipt path: the dialog opens when sending is not automatic or no
            // accountant address is known, and cancelling or ending without a recipient throws.
            if (!configuracoesEmail.EnviarEmailAutomaticamente || emailDestinatario.IsEmpty())
            {
                if (DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, email, new EnviarEmail()) != MessageBoxResult.OK)
                    throw new Exception("O e-mail não será enviado.");

                if (email.EmailDestinatario.IsNullOrEmpty())
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
            }

            // The sender and reply address are both the configured account. The recipient's
            // display name is its own address.
            emailService.SetarServidorSmtp(configuracoesEmail.ServidorSmtp)
                .SetarAssunto(email.Assunto)
                .SetarEmailCopiaOculta(emailCopiaUsuario, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetente(email.EmailResposta, DadosSistema.EmpresaLogada.Nome)
                .AdicionarDestinatario(email.EmailDestinatario, email.EmailDestinatario)
                .SetarMensagem(email.Corpo)
                .SetarPorta(configuracoesEmail.PortaEmail)
                .SetarSenha(configuracoesEmail.SenhaEmail)
                .SetarUsaSsl(configuracoesEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracoesEmail.IgnorarCertificadoInvalido);

            foreach (var anexo in email.Anexos.Itens.Where(x => x.IsNotNull()))
                emailService.AdicionarAnexo(anexo.CaminhoArquivo, anexo.NomeArquivo);

            return emailService;
        }

        /// <summary>
        /// Chooses among three outputs. A 40-column view model goes to the printer service, framed
        /// with a header. Other view models are framed with header and footer and previewed, unless
        /// they declare IRelatorioParametrosSemCabecalhoERodape, in which case their report is
        /// previewed as it is.
        /// </summary>
        public async void ImprimirRelatorio(IViewModelItemImprimirRelatorio viewModel)
        {
            if (viewModel.IsNull())
                return;

            LoaderProcessoService.MostrarLoader("Gerando relatório...");
            try
            {
                var relatorio = await viewModel.ObterRelatorio();

                // The 40-column check comes first, so a view model that implements both interfaces
                // is printed, not previewed.
                if (viewModel.Is<IRelatorioParametros40Colunas>())
                {
                    var relatorioProcessado = await CriarRelatorio(relatorio, viewModel.TituloRelatorio, viewModel.SubTituloRelatorio, viewModel.Retrato, true);

                    _impressoraNaoFiscalService.Imprimir(relatorioProcessado);
                }
                else if (viewModel.IsNot<IRelatorioParametrosSemCabecalhoERodape>())
                {
                    var relatorioProcessado = await CriarRelatorio(relatorio, viewModel.TituloRelatorio, viewModel.SubTituloRelatorio, viewModel.Retrato);

                    PreviewRelatorio(relatorioProcessado);
                }
                else
                    PreviewRelatorio(relatorio);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Frames the given sub-report as a 40-column portrait report and sends it to the printer
        /// service, with no preview or dialog.
        /// </summary>
        public async Task ImprimirRelatorio40ColunasAsync(XtraReport subReport, string titulo, string subtitulo)
        {
            var relatorioProcessado = await CriarRelatorio(subReport, titulo, subtitulo, true, true);

            _impressoraNaoFiscalService.Imprimir(relatorioProcessado);
        }

        /// <summary>
        /// Runs without dialogs. It frames the view model's report with header and footer, writes
        /// the PDF to caminhoArquivo, and uploads it to the portal when asked. Exceptions are not
        /// caught here and reach the caller.
        /// </summary>
        public async Task GerarRelatorioAutomaticoAsync(IViewModelItemImprimirRelatorio viewModel, string caminhoArquivo, bool enviarPortalContador, DateTime periodoInicio, DateTime periodoFim)
        {
            var relatorio = await viewModel.ObterRelatorio();
            var relatorioProcessado = await CriarRelatorio(relatorio, viewModel.TituloRelatorio, viewModel.SubTituloRelatorio, viewModel.Retrato) as XtraReport;
            // The `as XtraReport` cast feeds this call directly, so a frame that is not an
            // XtraReport fails here.
            relatorioProcessado.ExportToPdf(caminhoArquivo);
           
            if (enviarPortalContador)
                 await EnviarPortalContadorAsync(relatorioProcessado, viewModel.TituloRelatorio, periodoInicio, periodoFim);
        }

        /// <summary>
        /// Uploads the PDF with a name that includes the period and records a history entry marked
        /// as generated automatically. Neither the response status nor the limite_mensal text is
        /// inspected.
        /// </summary>
        private async Task EnviarPortalContadorAsync(XtraReport relatorio, string nomeRelatorio, DateTime periodoInicio, DateTime periodoFim)
        {
            MemoryStream stream = new MemoryStream();
            relatorio.ExportToPdf(stream);
            byte[] pdfBytes = stream.ToArray();

            string empresa = DadosSistema.ConfiguracaoDto.Geral.EmpresaRelacionadaZenrizoContabil.Valor;

            var service = new ApiZenrizoContabilService(
                                                DadosSistema.ConfiguracaoDto.Geral.TokenZenrizoContabil.Valor,
                                                DadosSistema.ObterProxy());

            // The period always comes from the arguments here, unlike the interactive upload,
            // which asks PeriodoHelper to read it from the view model.
            var nomeComPeriodo = PeriodoHelper.MontarNomeComPeriodo(nomeRelatorio, periodoInicio, periodoFim);
            var relatorioDto = RelatorioZenrizoContabil.Criar()
                                                        .ComReferencia(Guid.NewGuid().ToString())
                                                        .ComEmpresaRelacionada(empresa)
                                                        .ComDataEmitido(DateTime.Now)
                                                        .ComDescricao(nomeComPeriodo + Path.GetExtension(".pdf"))
                                                        .ComFile(HelperImage.ImageToBase64(pdfBytes));

            // The post is awaited directly, so a failed request throws before the history entry
            // below is saved.
            await service.Post<RetornoRelatorioZenrizoContabil>(relatorioDto.EndPoint, relatorioDto);

            // The history name is the period-based name plus ".pdf (Gerado automaticamente)",
            // which marks uploads that ran without a user.
            _service.Canal<IGestaoPainelContabilModuleService>(x => x.SalvarHistoricoArquivo(new ArquivoZenrizoContabilDto()
            {
                Data = DateTime.Now,
                Tipo = TipoArquivoPainelContabil.ArquivoRelatorio,
                NomeArquivo = nomeComPeriodo + ".pdf (Gerado automaticamente)",
                NomeUsuario = DadosSistema.NomeUsuario
            }));
        }
    }
}
