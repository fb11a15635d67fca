/*
 * Form that sends quantities for one synchronization record. Navigation with a "dto" parameter
 * builds EnviarQuantidadesViewModel on a new thread while a loader is shown, then assigns it on
 * the main thread. The send command walks the rows of that view model's list through its cursor
 * and calls Enviar on each selected row in turn.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.SincronizacoesEcommerce.ViewModels
{
    public class SincronizacaoQuantidadeEcommerceFichaViewModel : FichaBase<SincronizacaoEcommerceDto, EnviarQuantidadesViewModel>
    {
        public SincronizacaoQuantidadeEcommerceFichaViewModel() : base("Enviar quantidades")
        {
            DisableConfirmOnClose();

            EnviarCommand = new AsyncCommand(Enviar, PodeEnviar);
        }

        private bool PodeEnviar()
        {
            if (HelperObject.IsNotNull(ViewModel) && HelperObject.IsNotNull(ViewModel.Itens))
            {
                // Enabled only when at least one row is selected.
                return ViewModel.Itens.Itens.Any(item => item.Selecionado);
            }

            return false;
        }

        private async Task Enviar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // The walk moves the list cursor: it starts at the first row, reads ItemSelecionado
            // and advances, while count tracks the position. With Numero 3 it visits positions 1,
            // 2 and 3, then stops when count equals 3.
            ViewModel.Itens.PosicionarNoPrimeiro();
            var count = 1;

            while (true)
            {
                var item = ViewModel.Itens.ItemSelecionado;

                if (item.Selecionado)
                {
                    // Each send is awaited before the cursor moves, so sends never overlap.
                    await item.Enviar();
                }

                if (ViewModel.Itens.Numero == count) break;
                ViewModel.Itens.PosicionarNoProximo();
                count++;
            }


            LoaderProcessoService.EsconderLoader();
            DialogoFactory.MostrarDialogoConfirma("Concluído!");
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            var dto = navigationParameters["dto"] as SincronizacaoEcommerceDto;

            if (HelperObject.IsNotNull(dto))
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                // The view model is built off the UI thread, and only the assignment of the bound
                // property is sent to the main thread.
                new Thread(() =>
                {
                    var viewModel = new EnviarQuantidadesViewModel(dto);
                    ThreadPrincipal.Executar(() =>
                    {
                        ViewModel = viewModel;
                    });
                    LoaderProcessoService.EsconderLoader();
                }).Start();
            }

            // The base handler runs after the worker thread starts, so it does not wait for
            // ViewModel to be set.
            base.OnParametroInformado(sender, navigationParameters);
        }

        public EnviarQuantidadesViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public ICommand EnviarCommand { get; set; }
    }
}
