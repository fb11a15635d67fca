/*
 * Form view model that saves step control for a production order. GravarCommand is enabled only
 * while Formulario exists and is valid. Gravar converts the form to an OrdemProducaoDto and sends
 * it through the service channel's SalvarControleEtapaAsync call, with a loader shown for the
 * duration of the call. OnParametroRetornado adds the stored order DTO to the navigation
 * parameters, and Dispose detaches that handler, drops the command and then runs base disposal.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class ControleEtapaFichaViewModel : FichaBase<OrdemProducaoDto, ControleEtapaViewModel>
    {
        #region Atributos
        private readonly IWService _service;
        private OrdemProducaoDto _ordemProducaoDto;
        #endregion
        #region Construtores
        public ControleEtapaFichaViewModel(IWService service)
            : base("Controle de etapas de produção")
        {
            _service = service;
            // PodeGravar serves as the CanExecute check for the asynchronous save command.
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
            
        }

        #endregion
        #region Metodos
        private bool PodeGravar()
        {
            // Formulario is null-checked first, so Valido is never read on a missing form.
            return HelperObject.IsNotNull(Formulario) && Formulario.Valido;
        }

        private async Task Gravar()
        {
            // When the form refuses to save, Gravar returns before any loader is shown or any
            // service call is made.
            if (!Formulario.PodeGravar())
                return;
            Infraestrutura.Models.LoaderProcessoService.MostrarLoader("Processando...");
            var dto = Formulario.ToDto<OrdemProducaoDto>();
            // ContinueWith runs on both success and failure, and because the continuation handles
            // the fault, awaiting it does not rethrow the service exception.
            await _service.Canal<IOrdemProducaoModuleService, Task<OrdemProducaoDto>>(x => x.SalvarControleEtapaAsync(dto)).ContinueWith(task =>
            {
                // The loader is hidden before the fault check, so it is removed on error as well
                // as on success.
                Infraestrutura.Models.LoaderProcessoService.EsconderLoader();
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }
                ThreadPrincipal.Executar(() =>
                {
                });
            });
        }

        private void OnParametroRetornado(object sender, NavigationContext e)
        {
            // The stored order DTO goes out under the key OrdemProducaoDto whenever the base class
            // raises ParametroRetornado.
            e.Parameters.Add("OrdemProducaoDto", _ordemProducaoDto);
        }
        #endregion
        #region Propriedades
        public ICommand GravarCommand { get; set; }
        #endregion
        #region IDisposable Members

        public override void Dispose()
        {
            // The handler is detached before base disposal, so the base event no longer references
            // this instance.
            this.ParametroRetornado -= this.OnParametroRetornado;
            this.GravarCommand = null;
            base.Dispose();
        }
        #endregion
    }
}
