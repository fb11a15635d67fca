/*
 * Sends the form's GerarInventarioSngpcDto to the remote SNGPC service and receives the inventory
 * XML as a string. It saves that XML to the Sngpc folder beside the executable and offers to open
 * the folder. Unlike the file screen, it does no zipping, transmission or summary.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class GerarInventarioSngpcFichaViewModel : FichaBase<GerarInventarioSngpcDto, GerarInventarioSngpcViewModel>
    {
        #region Fields

        private readonly IWService _service;

        #endregion

        #region Constructors

        public GerarInventarioSngpcFichaViewModel(IWService service)
            : base("Geração de inventário SNGPC")
        {
            _service = service;
            ExecutarCommand = new AsyncCommand(Executar, PodeExecutar);
        }

        #endregion

        #region PublicMethods
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // Turns off the close confirmation once the base class has handled the parameters.
            DisableConfirmOnClose();
        }

        private bool PodeExecutar()
        {
            // Returns false while no form exists, which keeps ExecutarCommand disabled.
            return Formulario?.Valido ?? false;
        }

        private async Task Executar()
        {
            // Any form that is not a GerarInventarioSngpcFormulario makes this cast throw.
            GerarInventarioSngpcDto dto = ((GerarInventarioSngpcFormulario) Formulario).ToDto<GerarInventarioSngpcDto>();
            LoaderProcessoService.MostrarLoader("Gerando arquivo de inventário SNGPC!");
            // A fault only shows the exception; the loader is hidden after either outcome.
            await _service.Canal<ISngpcModuleService, Task<string>>(service => service.GerarInventario(dto)).ContinueWith(x =>
             {
                 if (x.IsFaulted)
                 {
                     HelperException.ShowLastException(x.Exception);
                 }
                 else
                 {
                     // Example: a date D formatted yyyyMMdd gives Sngpc_Inventario_D.xml, so two
                     // runs for the same day use the same path.
                     string nomeArquivo = $"Sngpc_Inventario_{dto.Data:yyyyMMdd}.xml";
                     string diretorio = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sngpc");
                     string diretorioArquivo = Path.Combine(diretorio, nomeArquivo);

                     if (!Directory.Exists(diretorio))
                     {
                         Directory.CreateDirectory(diretorio);
                     }

                     HelperXml.CriarArquivoXml(x.Result, diretorioArquivo);

                     if (DialogoFactory.MostrarDialogoSimNao($"Arquivo {diretorioArquivo} gerado com sucesso. Abrir o diretório?") == MessageBoxResult.Yes)
                     {
                         Process.Start("explorer.exe", diretorio);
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
