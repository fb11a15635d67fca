/*
 * Drives the screen that finishes a production order. The save command is enabled only while a
 * form exists and reports itself valid. Running it first lets the form check raw-material
 * quantities, then asks the user to confirm, shows a loader, converts the form to an
 * OrdemProducaoDto and sends it to the production order service's ConcluirAsync.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Validations;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Prism.Regions;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Otus.Infraestrutura.Helper;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class EstoqueOrdemProducaoFichaViewModel : FichaBase<EstoqueOrdemProducaoDto, EstoqueOrdemProducaoViewModel>
    {
        private readonly IWService _service;
        private OrdemProducaoDto _ordemProducaoDto;

        public EstoqueOrdemProducaoFichaViewModel(IWService service) : base(string.Empty)
        {
            _service = service;

            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
        }

        /// <summary>
        /// Used as the CanExecute of GravarCommand; it returns false while no form is loaded.
        /// </summary>
        private bool PodeGravar()
        {
            return Formulario.IsNotNull() && Formulario.Valido;
        }

        private async Task Gravar()
        {
            // The form may ask whether to go on with zero quantities; a No there cancels before
            // the confirmation question is shown.
            if (!((EstoqueOrdemProducaoFormulario) Formulario).PodeGravar())
            {
                return;
            }

            if (DialogoFactory.MostrarDialogoSimNao("Deseja terminar a ordem de produção?") != MessageBoxResult.Yes)
            {
                return;
            }

            LoaderProcessoService.MostrarLoader("Processando...");

            var dto = ((IFormularioEntity) Formulario).ToDto<OrdemProducaoDto>();

            // The continuation hides the loader on both success and failure; a faulted call shows
            // the exception and stops there.
            await _service.Canal<IOrdemProducaoModuleService, Task<OrdemProducaoDto>>(x => x.ConcluirAsync(dto))
                .ContinueWith(task =>
                {
                    LoaderProcessoService.EsconderLoader();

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
            // When ParametroRetornado fires, the stored order DTO is handed back under the key
            // "OrdemProducaoDto" in the navigation parameters.
            e.Parameters.Add("OrdemProducaoDto", _ordemProducaoDto);
        }

        public ICommand GravarCommand { get; set; }

        public override void Dispose()
        {
            ParametroRetornado -= OnParametroRetornado;
            GravarCommand = null;

            base.Dispose();
        }
    }
}
