/*
 * Record sheet for a disassembly order. Its save command turns the form into an
 * OrdemDesmontagemDto, asks the user to confirm, and sends it to the production-order service
 * while a loader is shown. The window closes only when the save succeeds. A failure is shown to
 * the user and the sheet stays open.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.OrdensProducao.ViewModels {
    public class DesmontarFichaViewModel : FichaBase<OrdemDesmontagemDto, DesmontarViewModel> {
        private readonly IWService _service;
        private OrdemProducaoDto _ordemProducaoDto;

        public DesmontarFichaViewModel(IWService service) : base(string.Empty) {
            _service = service;
            // The command is enabled only while a form exists and reports itself valid.
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
        }

        private bool PodeGravar() {
            return HelperObject.IsNotNull(Formulario) && Formulario.Valido;
        }

        private async Task Gravar() {
            var dto = ((IFormularioEntity)Formulario).ToDto<OrdemDesmontagemDto>();
            // The zero-quantity warning is put in front of the question when any raw material has
            // a returned quantity of zero. Saving still goes ahead if the user answers Yes.
            var resultado = DialogoFactory.MostrarDialogoSimNao($"{(dto.MateriasPrimas.Any(x => x.EstoqueRetornado.Quantidade == 0) ? "Existem quantidades a serem retornadas com informação ZERO.\n" : string.Empty)}Essa ação não poderá ser desfeita. Continuar?");
            if (resultado != MessageBoxResult.Yes) return;

            LoaderProcessoService.MostrarLoader("Processando...");
            // The continuation handles the fault itself, so awaiting it does not rethrow, and it
            // hides the loader in both outcomes.
            await _service.Canal((IOrdemProducaoModuleService x) => x.SalvarDesmontagemAsync(dto)).ContinueWith(task => {
                LoaderProcessoService.EsconderLoader();
                if (task.IsFaulted) {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }

                // Closing is sent to the main thread because the continuation may run on another
                // thread.
                ThreadPrincipal.Executar(RequestClose);
            });
        }

        private void OnParametroRetornado(object sender, Prism.Regions.NavigationContext e) {
            // Puts the stored order Dto into the navigation parameters under the OrdemProducaoDto
            // key.
            e.Parameters.Add(nameof(OrdemProducaoDto), _ordemProducaoDto);
        }

        public System.Windows.Input.ICommand GravarCommand { get; set; }

        public override void Dispose() {
            // Detaching the handler before base disposal stops the event from reaching this
            // disposed instance.
            ParametroRetornado -= OnParametroRetornado;
            GravarCommand = null;
            base.Dispose();
        }
    }
}
