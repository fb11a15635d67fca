/*
 * Screen that turns the filled-in form into a GerarArquivoSngpcDto and asks the remote SNGPC
 * service to build the XML, then handles the result locally. It writes the XML to a Sngpc folder
 * beside the executable and packs matching files into a zip. When an Anvisa e-mail and password
 * are configured it offers to transmit the zip, and otherwise offers to open the folder. Last, it
 * offers a printable summary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraReports.UI;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Sngpcs.Services;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura;
using Otus.Modulo.Sngpcs.Reports;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class GerarArquivoSngpcFichaViewModel : FichaBase<GerarArquivoSngpcDto, GerarArquivoSngpcViewModel>
    {
        #region Fields

        private readonly IWService _service;

        #endregion

        #region Constructors

        public GerarArquivoSngpcFichaViewModel(IWService service)
            : base("Geração de arquivo SNGPC")
        {
            _service = service;
            // AsyncCommand consults PodeExecutar to decide whether the command is enabled.
            ExecutarCommand = new AsyncCommand(Executar, PodeExecutar);
        }

        #endregion

        #region PublicMethods

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // Turns off the close confirmation after the base class has handled the navigation
            // parameters.
            DisableConfirmOnClose();
        }

        private bool PodeExecutar()
        {
            // Returns false while Formulario is null, so the command stays disabled until a form
            // exists.
            return Formulario?.Valido ?? false;
        }

        private async Task Executar()
        {
            // The cast expects a GerarArquivoSngpcFormulario; any other form type throws before
            // the loader is shown.
            GerarArquivoSngpcDto dto = ((GerarArquivoSngpcFormulario) Formulario).ToDto<GerarArquivoSngpcDto>();
            LoaderProcessoService.MostrarLoader("Gerando arquivo SNGPC!");
            // The continuation runs after both failure and success. A faulted call only shows its
            // exception, and the loader is hidden at the end in both cases.
            await _service.Canal<ISngpcModuleService, Task<ResumoSngpcDto>>(service => service.GerarArquivo(dto)).ContinueWith(x =>
            {
                if (x.IsFaulted)
                {
                    HelperException.ShowLastException(x.Exception);
                }
                else
                {
                    // Example: a start D1 and an end D2, each formatted yyyyMMdd, give
                    // Sngpc_D1-D2.xml, so a given period always maps to the same name.
                    string nomeArquivo = $"Sngpc_{dto.DataInicial:yyyyMMdd}-{dto.DataFinal:yyyyMMdd}.xml";
                    string diretorio = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sngpc");
                    string diretorioArquivo = Path.Combine(diretorio, nomeArquivo);

                    if (!Directory.Exists(diretorio))
                    {
                        Directory.CreateDirectory(diretorio);
                    }

                    HelperXml.CriarArquivoXml(x.Result.Xml, diretorioArquivo);

                    string diretorioArquivoZip = Path.Combine(diretorio, $"Sngpc_{dto.DataInicial:yyyyMMdd}-{dto.DataFinal:yyyyMMdd}.zip");
                    // Takes every file in the folder whose path contains the start date as
                    // yyyyMMdd. The zip can therefore also include other files that share that
                    // start date, not only the XML just written.
                    List<string> diretorios = Directory.GetFiles(diretorio).Where(a => a.Contains(dto.DataInicial.ToString("yyyyMMdd"))).ToListEmptyWhenNull();

                    if (File.Exists(diretorioArquivoZip))
                    {
                        // Removes a zip left by an earlier run for the same period before
                        // compression writes a new one.
                        File.Delete(diretorioArquivoZip);
                    }
                    HelperCompressao.CompactarArquivos(diretorioArquivoZip, diretorios);
                    // Transmission is offered only when both Anvisa settings are non-empty and the
                    // user answers Yes. In every other case the open-folder prompt is shown
                    // instead.
                    if (!HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.EmailSngpcAnvisa.Valor)
                        && !HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.SenhaSngpcAnvisa.Valor)
                        && DialogoFactory.MostrarDialogoSimNao("Deseja transmitir o arquivo SNGPC gerado para a Anvisa?") == MessageBoxResult.Yes)
                    {
                        try
                        {
                            TransmitirArquivoSngpcService signatario = new TransmitirArquivoSngpcService();
                            // Shows the message returned by the transmission. If it throws, the
                            // exception's message appears in the same kind of dialog instead of
                            // escaping.
                            DialogoFactory.MostrarDialogoConfirma(signatario.TransmitirArquivoSngpc(diretorioArquivoZip));
                        }
                        catch (Exception e)
                        {
                            DialogoFactory.MostrarDialogoConfirma(e.Message);
                        }
                    }
                    else
                    {
                        if (DialogoFactory.MostrarDialogoSimNao($"Arquivo {diretorioArquivo} gerado com sucesso. Abrir o diretório?") == MessageBoxResult.Yes)
                        {
                            Process.Start("explorer.exe", diretorio);
                        }
                    }

                    if (DialogoFactory.MostrarDialogoSimNao($"Deseja imprimir o resumo do registros que constam no arquivo?") == MessageBoxResult.Yes)
                    {
                        // Builds the report from the summary returned alongside the XML and opens
                        // it in a preview window.
                        Resumo resumo = new Resumo(x.Result.Resumo);
                        resumo.Processar().ShowPreviewDialog();
                    }
                }
                LoaderProcessoService.EsconderLoader();
            });
        }

        #endregion

        #region Commands

        public System.Windows.Input.ICommand ExecutarCommand { get; set; }

        #endregion
    }
}
