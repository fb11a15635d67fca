/*
 * Sends receipts, reports, PDFs and label files to printers, with a preview fallback. The
 * receipt-printer wrapper is built from the client configuration at construction and rebuilt on
 * each published configuration. When the wrapper is absent or the configuration's description is
 * "Nenhuma", text and reports are shown in a preview instead. TEF events drive receipt printing:
 * open, advance, close and cut requests all go through ImprimirComprovanteTef, which buffers lines
 * in preview mode until the receipt is finalized. PDF, label and other-document printing use
 * printer names held in DadosSistema.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Compression;
using System.Text;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ImpressoraNaoFiscal;
using MelriRa.Infrastructure.Crosscutting.Tef.Events;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using LinhaImpresso = MelriRa.Infrastructure.Crosscutting.Report.Models.LinhaImpresso;
using ListaImpresso = MelriRa.Infrastructure.Crosscutting.Report.Models.ListaImpresso;
using Relatorio = MelriRa.Infrastructure.Crosscutting.Report.Models.Relatorio;
using ConfiguracaoImpressoraNaoFiscal = MelriRa.Infrastructure.Crosscutting.Config.ConfiguracaoImpressoraNaoFiscal;
using ConfiguracaoClient = MelriRa.Infrastructure.Crosscutting.Config.ConfiguracaoClient;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;

namespace Otus.Infraestrutura.Services
{
    public class ImpressoraNaoFiscalService : IImpressoraNaoFiscalService
    {
        #region Constantes

        /// <summary>
        /// Written into the TEF event arguments' Resultado: 1 when the requested operation
        /// completed and 0 when it threw.
        /// </summary>
        protected const Int32 ResultadoOk = 1;
        protected const Int32 ResultadoErro = 0;

        #endregion

        #region Propriedades privadas

        /// <summary>
        /// Holds the subscriptions to the current Tef instance. Each newly published Tef disposes
        /// the previous set first, so only the latest instance triggers printing.
        /// </summary>
        private CompositeDisposable _subscriptions;
        /// <summary>
        /// Null whenever no receipt-printer configuration exists; the fallback checks test it
        /// before reading Descricao.
        /// </summary>
        private ImpressoraNaoFiscal _impressoraNaoFiscal;
        private ConfiguracaoImpressoraNaoFiscal _configuracaoImpressoraNaoFiscal;
        /// <summary>
        /// Lines of a TEF receipt gathered across calls in preview mode. The list is created on
        /// first use and cleared after each finalized preview.
        /// </summary>
        private List<string> _dadosRelatorio;
        #endregion

        public ImpressoraNaoFiscalService(IConfiguracaoClientService configuracaoClientService, IEventPublisher eventPublisher)
        {
            // The wrapper is built from the configuration present at construction and rebuilt from
            // each published one. In both paths the configuration field is updated before
            // Inicializar reads it.
            _configuracaoImpressoraNaoFiscal = configuracaoClientService.ObterConfiguracao()?.ImpressoraNaoFiscal;

            Inicializar();
            eventPublisher.GetEvent<ConfiguracaoClient>(config =>
            {
                _configuracaoImpressoraNaoFiscal = config?.ImpressoraNaoFiscal;
                Inicializar();
            });

            eventPublisher.GetEvent<MelriRa.Infrastructure.Crosscutting.Tef.Classes.Tef>(tef =>
            {
                _subscriptions?.Dispose();
                _subscriptions = new CompositeDisposable();
                // Exceptions from printing the receipt image are swallowed here; the TEF side sees
                // success or failure only through Resultado.
                _subscriptions.Add(tef.WhenComandarNaoFiscalImprimirViaEvent.Subscribe(args =>
                {
                    try
                    {
                        ImprimirComprovanteTef(args.ImagemComprovante);
                        args.Resultado = ResultadoOk;
                    }
                    catch (Exception)
                    {
                        args.Resultado = ResultadoErro;
                    }
                }));

                _subscriptions.Add(tef.WhenComandarNaoFiscalEvent.Subscribe(args =>
                {
                    Action metodo;
                    // Maps each requested operation to a step of the receipt: open writes the
                    // header, advance writes blank lines between copies, close writes the footer
                    // and finalizes, and cut sends the cut sequence.
                    switch (args.Operacao)
                    {
                        case TefTipo.OperacaoNaoFiscal.AbrirComprovante:
                            metodo = AbrirComprovanteCreditoDebito;
                            break;
                        case TefTipo.OperacaoNaoFiscal.AvancarLinhasComprovanteComSinalNaoFiscal:
                            metodo = AvancarLinhasComprovanteCreditoDebito;
                            break;
                        case TefTipo.OperacaoNaoFiscal.FecharComprovante:
                            metodo = FinalizarComprovanteCreditoDebito;
                            break;
                        case TefTipo.OperacaoNaoFiscal.Cortar:
                            metodo = Cortar;
                            break;
                        default:
                            // An unrecognized operation does nothing and is still reported as
                            // ResultadoOk.
                            metodo = () => { };
                            break;
                    }

                    try
                    {
                        metodo();
                        args.Resultado = ResultadoOk;
                    }
                    catch (Exception)
                    {
                        args.Resultado = ResultadoErro;
                    }
                }));
            });
        }

        public void Inicializar()
        {
            // A null configuration leaves the wrapper null, which sends every checked print path
            // to the preview fallback.
            if (_configuracaoImpressoraNaoFiscal == null)
            {
                _impressoraNaoFiscal = null;
                return;
            }

            _impressoraNaoFiscal = new ImpressoraNaoFiscal(_configuracaoImpressoraNaoFiscal);
        }

        public void Imprimir(IEnumerable<string> dados)
        {
            ThreadPrincipal.Executar(() =>
            {
                // The null check runs first. The wrapper is non-null only when a configuration was
                // set, so Descricao is read only when the configuration exists.
                if (_impressoraNaoFiscal is null || _configuracaoImpressoraNaoFiscal.Descricao == "Nenhuma")                
                    new ReportPrintTool(RetornarImpressoLista(dados)).ShowPreviewDialog();                
                else                
                    _impressoraNaoFiscal?.Imprimir(dados);                
            });
        }

        private ImpressoListaString RetornarImpressoLista(IEnumerable<string> dados)
        {
            // Each line is stripped of non-printable characters before it becomes a report line.
            // The report also carries the printer configuration, which may be null in the
            // fallback.
            var linhas = dados.Select(linha => new LinhaImpresso() { Informacao = HelperString.RemoverCaracteresNaoImprimiveis(linha) }).ToList();
            var listaImpresso = new ListaImpresso();
            listaImpresso.AdicionarLista(linhas);
            return
                ImpressoListaString.Criar()
                    .ComConfiguracaoImpressoraNaoFiscal(_configuracaoImpressoraNaoFiscal)
                    .ComListaImpresso(listaImpresso)
                    .Build();
        }

        public void ImprimirComprovanteTef(IEnumerable<string> dados, bool finalizar = false)
        {
            
            // Preview mode cannot show a partial receipt, so lines collect in _dadosRelatorio and
            // are shown together once finalizar is true. Printer mode prints each chunk
            // immediately without cutting.
            if (_impressoraNaoFiscal is null || _configuracaoImpressoraNaoFiscal.Descricao == "Nenhuma")            
            {
                if (_dadosRelatorio is null)
                {
                    _dadosRelatorio = new List<string>();
                }

                if (DadosSistema.TamanhoBobina == TamanhoBobina.Pequena)
                {
                    // On small paper, lines starting with "*" or "+" are passed through
                    // CopiarTexto(6, 32, true) and every other line loses its leading whitespace.
                    // A null input is turned into an empty list first.
                    List<string> comprovante = dados.ToListEmptyWhenNull().Select(dado => dado.StartsWith("*") || dado.StartsWith("+") ? dado.CopiarTexto(6, 32, true) : dado.TrimStart()).ToList();
                    _dadosRelatorio.AddRange(comprovante);
                }
                else
                {
                    _dadosRelatorio.AddRange(dados);                    
                }

                // Not finalized: the lines stay buffered for a later call.
                if (!finalizar)
                {
                    return;
                }

                // The buffer is cleared after the preview, so the next receipt starts empty.
                new ReportPrintTool(RetornarImpressoLista(_dadosRelatorio)).ShowPreviewDialog();
                _dadosRelatorio.Clear();
            }
            else
            {
                if (DadosSistema.TamanhoBobina == TamanhoBobina.Pequena)
                {
                    List<string> comprovante = dados.ToListEmptyWhenNull().Select(dado => dado.StartsWith("*") || dado.StartsWith("+") ? dado.CopiarTexto(6,  32, true) : dado.TrimStart()).ToList();
                    _impressoraNaoFiscal?.ImprimirSemCorte(comprovante);
                }
                else
                {
                    _impressoraNaoFiscal?.ImprimirSemCorte(dados);
                }

                // Only the finalizing call cuts, so a receipt built from several calls is cut
                // once, at the end.
                if (finalizar)
                {
                    _impressoraNaoFiscal.Cortar();
                }
            }
        }

        public void Imprimir(IRelatorio relatorio)
        {
            ThreadPrincipal.Executar(() =>
            {
                // On the printer path, whether paper is cut after the report follows
                // DadosSistema.EnviarComandoCortarPapel.
                if (_impressoraNaoFiscal == null  || _configuracaoImpressoraNaoFiscal.Descricao == "Nenhuma")
                    Preview(relatorio);
                else
                    _impressoraNaoFiscal.Imprimir(relatorio, DadosSistema.EnviarComandoCortarPapel, false);
            });
        }

        public void ImprimirImpressoraNaoFiscalOutrosImpressos(Relatorio relatorio)
        {
            // Bypasses the receipt-printer wrapper and ThreadPrincipal. The report goes to the
            // printer named in DadosSistema; a null name or "Nenhuma" shows the processed report
            // in a preview dialog instead.
            if (DadosSistema.ImpressoraNaoFiscalOutrosImpressos.IsNotNull() && DadosSistema.ImpressoraNaoFiscalOutrosImpressos != "Nenhuma")
            {
                relatorio.PrinterName = DadosSistema.ImpressoraNaoFiscalOutrosImpressos;
                relatorio.Processar();
                relatorio.Print();
                return;
            }

            relatorio.Processar().ShowPreviewDialog();
        }

        public void ImprimirImpressoraNaoFiscalDanfeNfe(Relatorio relatorio)
        {
            if (DadosSistema.ImpressoraNaoFiscalDanfeNfe.IsNotNull() && DadosSistema.ImpressoraNaoFiscalDanfeNfe != "Nenhuma")
            {
                relatorio.PrinterName = DadosSistema.ImpressoraNaoFiscalDanfeNfe;
                relatorio.Processar();
                // The report is processed once and printed NumeroCopiasDanfeNfe times. A value of
                // 2 prints two copies; 0 or less prints nothing and still returns without a
                // preview.
                for (int i = 0; i < DadosSistema.NumeroCopiasDanfeNfe; i++)
                {
                    relatorio.Print();
                }

                return;
            }

            relatorio.Processar().ShowPreviewDialog();
        }

        public void Imprimir(IReport relatorio)
        {
            ThreadPrincipal.Executar(() =>
            {
                // The preview opens over the application's main window and is maximized.
                if (_impressoraNaoFiscal is null || _configuracaoImpressoraNaoFiscal.Descricao == "Nenhuma")
                    PrintHelper.ShowPrintPreview(Application.Current.MainWindow, relatorio).WindowState = WindowState.Maximized;
                else
                    _impressoraNaoFiscal.Imprimir(relatorio, DadosSistema.EnviarComandoCortarPapel);
            });
        }

        /// <summary>
        /// This overload, and the overloads below that take a printer path, call the wrapper
        /// without checking for null, so they need a configured printer.
        /// </summary>
        public void Imprimir(IReport relatorio, string caminhoImpressao)
        {
            ThreadPrincipal.Executar(() =>
            {
                _impressoraNaoFiscal.Imprimir(relatorio, caminhoImpressao, DadosSistema.EnviarComandoCortarPapel);
            });
        }

        public void Imprimir(IEnumerable<String> dados, String caminhoImpressora, Int32 avancoPapel = 5)
        {
            // The black-background setting is read before the work is handed to ThreadPrincipal; a
            // missing setting counts as false.
            var fundoPreto = DadosSistema.ConfiguracaoDto.Saida.UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao?.Valor ?? false;
            ThreadPrincipal.Executar(() =>
            {
                _impressoraNaoFiscal.Imprimir(dados, caminhoImpressora, avancoPapel, fundoPreto);
            });
        }

        public void ImprimirComDestaque(IEnumerable<String> dados, String caminhoImpressora, Int32 avancoPapel = 5)
        {
            var fundoPreto = DadosSistema.ConfiguracaoDto.Saida.UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao?.Valor ?? false;
            ThreadPrincipal.Executar(() =>
            {
                _impressoraNaoFiscal.ImprimirComDestaque(dados, caminhoImpressora, avancoPapel, fundoPreto);
            });
        }

        /// <summary>
        /// Makes the same choice as Imprimir and ImprimirComDestaque, but runs on the calling
        /// thread instead of going through ThreadPrincipal.
        /// </summary>
        public void ImprimirEmSegundoPlano(IEnumerable<string> dados, string caminhoImpressora, int avancoPapel, bool destaque)
        {
            var fundoPreto = DadosSistema.ConfiguracaoDto.Saida.UtilizarFundoPretoNosItensImprimirPedidoNoAmbienteDeProducao?.Valor ?? false;
            if (destaque)
            {
                _impressoraNaoFiscal.ImprimirComDestaque(dados, caminhoImpressora, avancoPapel, fundoPreto);
            }
            else
            {
                _impressoraNaoFiscal.Imprimir(dados, caminhoImpressora, avancoPapel, fundoPreto);
            }
        }

        public void Imprimir(IRelatorio relatorio, String caminhoImpressora)
        {
            ThreadPrincipal.Executar(() =>
            {
                _impressoraNaoFiscal.Imprimir(relatorio, caminhoImpressora);
            });
        }

        /// <summary>
        /// Also serves as the fallback of Imprimir(IRelatorio) when no printer is configured.
        /// </summary>
        public void Preview(IRelatorio relatorio)
        {
            ThreadPrincipal.Executar(() =>
            {
                relatorio.Processar().ShowPreviewDialog();
            });
        }

        public void ImprimirPaginaTeste(ConfiguracaoImpressoraNaoFiscal configuracaoImpressoraNaoFiscal)
        {
            // A separate wrapper is built from the given configuration, so a configuration can be
            // tested without replacing the service's printer.
            ImpressoraNaoFiscal impressoraTeste = new ImpressoraNaoFiscal(configuracaoImpressoraNaoFiscal);

            List<string> dados = new List<string> { "Teste de impressao" };
            impressoraTeste.Imprimir(dados);
        }

        private void AbrirComprovanteCreditoDebito()
        {
            // The border is "+" padded with "*" to 38 characters plus a closing "+", 39 in all.
            // Because it starts with "+", small paper shortens it in ImprimirComprovanteTef.
            var linhas = new List<string> { "+".PadRight(38, '*') + "+", "             Comprovante TEF           ", "+".PadRight(38, '*') + "+" };
            ImprimirComprovanteTef(linhas);
        }

        private void AvancarLinhasComprovanteCreditoDebito()
        {
            var linhas = DadosSistema.ConfiguracaoDto.Saida.QuantidadeLinhasAvancarEntreViasDoTef.Valor;
            var dados = new List<string>();
            // The loop runs up to and including the setting, so a value of 3 adds four blank
            // lines.
            for (var i = 0; i <= linhas; i++) dados.Add("");
            ImprimirComprovanteTef(dados);
        }

        private void Cortar()
        {
            // The cut sequence travels as an ordinary line, so in preview mode it is only buffered
            // with the text.
            ImprimirComprovanteTef(new List<string> { ComandoCortar });
        }

        private void FinalizarComprovanteCreditoDebito()
        {
            // Closing is the only step that finalizes, and it triggers either the preview or the
            // cut.
            List<string> linhas = new List<string> { "+".PadRight(38, '*') + "+" };
            ImprimirComprovanteTef(linhas, true);
        }

        public void AbrirGaveta()
        {
            // The drawer command is sent only when the system reports a connected drawer.
            if (DadosSistema.PossuiGavetaConectada)
                _impressoraNaoFiscal.AbrirGaveta();
        }
        /// <summary>
        /// Character 27 (ESC) followed by 'm'.
        /// </summary>
        private string ComandoCortar => Convert.ToString((char)27) + "m";
        /// <summary>
        /// Backslash-escapes double quotes so that a printer name or path stays inside its quoted
        /// argument; for example, a"b becomes a\"b. Null stays null and interpolates as empty.
        /// </summary>
        private static string EscaparArgumento(string valor) => valor?.Replace("\"", "\\\"");
        public void ImprimirPdf(string caminhoPdf)
        {
            if (DadosSistema.ImpressoraNaoFiscalDanfeNfe.IsNotNull() && DadosSistema.ImpressoraNaoFiscalDanfeNfe != "Nenhuma")
            {
                // The target printer is the one named in the DANFE setting. When a viewer
                // executable exists in the system directory, it is asked to print the file
                // silently to that printer.
                var caminhoSumatra = Path.Combine(ConstantesDeNomes.DiretorioSistema, "SumatraPDF.exe");
                if (File.Exists(caminhoSumatra))
                {
                    // The process is started but not awaited, so the method returns before
                    // printing ends and never sees the exit code.
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = caminhoSumatra,
                        Arguments = $"-print-to \"{EscaparArgumento(DadosSistema.ImpressoraNaoFiscalDanfeNfe)}\" -silent \"{EscaparArgumento(caminhoPdf)}\"",
                        CreateNoWindow = true,
                        UseShellExecute = false
                    });
                    return;
                }

                // Fallback: abre o PDF normalmente
                Process.Start(caminhoPdf);
                return;
            }

            // Caso não haja impressora configurada, abre o PDF no visualizador padrão
            Process.Start(caminhoPdf);
        }

        public void ImprimirZpl(string caminhoZip)
        {
            // Labels go raw to the printer named in ImpressoraNaoFiscalEtiqueta; a null name or
            // "Nenhuma" hands the ZIP path itself to Process.Start.
            if (DadosSistema.ImpressoraNaoFiscalEtiqueta.IsNotNull() &&
                DadosSistema.ImpressoraNaoFiscalEtiqueta != "Nenhuma")
            {
                // Each call gets a new folder named with a 32-digit GUID, so separate extractions
                // do not collide.
                var pastaTemporaria = Path.Combine(
                    Path.GetTempPath(),
                    "ShopeeEtiquetas",
                    Guid.NewGuid().ToString("N"));

                // Extrai o ZIP no temporário
                ZipFile.ExtractToDirectory(caminhoZip, pastaTemporaria);

                // Localiza o TXT/ZPL gerado pela Shopee
                var arquivoEtiqueta = Directory.GetFiles(pastaTemporaria, "*.txt", SearchOption.AllDirectories).FirstOrDefault();
                // .txt files are preferred and .zpl files are searched only when no .txt exists;
                // in both cases the first match found is used.
                if (arquivoEtiqueta is null)
                {
                    arquivoEtiqueta = Directory.GetFiles(pastaTemporaria, "*.zpl", SearchOption.AllDirectories).FirstOrDefault();
                }

                // An archive without a label file is treated as an error rather than a silent
                // no-op.
                if (arquivoEtiqueta is null)
                {
                    throw new Exception("Nenhum arquivo TXT/ZPL encontrado no ZIP da etiqueta térmica da Shopee.");
                }

                // Lê como ASCII (ZPL)
                var conteudoZpl = File.ReadAllText(arquivoEtiqueta, Encoding.ASCII);

                // Envia para a impressora RAW
                RawPrinterHelper.ImprimirZpl(
                    DadosSistema.ImpressoraNaoFiscalEtiqueta,
                    conteudoZpl
                );

                return;
            }

            // Se não tiver impressora configurada, apenas abre o arquivo
            Process.Start(caminhoZip);
        }
    }
}
