/*
 * Dialog titled "Edição dos bicos" that edits a batch of BicoDto items together. On navigation it
 * takes the sequence passed under the "IEnumerable" key, wraps each item in an
 * EditarBicoItemViewModel and orders them by Numero. Saving sends all wrapped DTOs in one
 * SalvarAlteracaoBico call through the service channel, then closes the dialog if the call
 * succeeds.
 */
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System.Threading.Tasks;

namespace Otus.Modulo.TanquesBombasBicos.ViewModels
{
    public class EditarBicoFichaViewModel : FichaBase<IEnumerable<BicoDto>, EditarBicoFichaViewModel>
    {
        private readonly IWService _service;

        public EditarBicoFichaViewModel(IWService service) : base("Edição dos bicos")
        {
            _service = service;
            // The command's can-execute is PodeGravar, so saving is enabled only once items are
            // loaded and each one is valid.
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
        }

        public IEnumerable<EditarBicoItemViewModel> Bicos { get{return GetProperty(() => Bicos); } set { SetProperty(() => Bicos, value); } }
                
        private async Task Gravar()
        {
            LoaderProcessoService.MostrarLoader("Gravando...");

            // The continuation runs whether the service task faulted or not, and it returns to the
            // main thread before it touches the loader or the view.
            await _service.Canal<IBicoModuleService, Task>(service => service.SalvarAlteracaoBico(Bicos.Select(x=>x.BicoDto)))
                .ContinueWith(task =>
                    {
                        ThreadPrincipal.Executar(() =>
                            {
                                LoaderProcessoService.EsconderLoader();

                                if (task.IsFaulted)
                                    task.Exception.ShowLastException();
                                else
                                {
                                    // Close confirmation is turned off first, so FecharView closes
                                    // the dialog after a successful save without that step.
                                    DisableConfirmOnClose();
                                    FecharView();
                                }
                            });
                    });            
        }

        private bool PodeGravar()
        {
            // This is false until items are loaded. An empty loaded list gives true, because All
            // over no items is true.
            if (Bicos.IsNotNull())
                return Bicos.All(x => x.Valido);

            return false;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Only the first notification loads items. Once Bicos is set, later parameters are
            // ignored, so edits in progress are not replaced.
            if (Bicos.IsNotNull())
                return;

            var bicosDto = navigationParameters["IEnumerable"] as IEnumerable<BicoDto>;

            Bicos = bicosDto.Select(EditarBicoItemViewModel.Criar).OrderBy(x => x.BicoDto.Numero).ToList();
        }     

        public ICommand GravarCommand { get; set; }
    }
}
