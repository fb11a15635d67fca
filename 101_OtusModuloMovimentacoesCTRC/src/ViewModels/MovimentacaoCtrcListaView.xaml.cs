/*
 * List screen for CTRC movements. On top of the generic ListaReferencia it adds extra actions:
 * viewing a report, cancelling a movement and importing a CTe XML file. Each action comes with a
 * Pode... check that guards it. Cancelling can reopen the cancelled movement as a new record in
 * the add form. Importing reads the chosen file, sends its bytes to the import service and opens
 * the returned DTO in the same add form. After a cancel, and again after the next navigation, the
 * list search is run again so the grid matches the server.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Enums.Financeiro;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Microsoft.Win32;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.MovimentacoesCTRC.Views;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Service;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels
{
    public class MovimentacaoCtrcListaViewModel :
        ListaReferencia<MovimentacaoCtrcDto, MovimentacaoCtrcViewModel, IMovimentacaoCtrcModuleService,
            MovimentacaoCtrc>
    {
        private readonly IExecutarProcessoService _executarProcessoService;

        /// <summary>
        /// Editing is refused for a selected movement that has any Parcelas or is marked Cancelado,
        /// even when the base rules allow it.
        /// </summary>
        public override bool PodeEditar()
        {
            return base.PodeEditar()
                   && !Itens.Selecionado.Dto.Parcelas.Any()
                   && !Itens.Selecionado.Dto.Cancelado;
        }

        private void Visualizar()
        {
            // The window is maximised before going to the report. The VoltarAction passed below
            // restores it when the user returns.
            HelperObject.To<ResolucaoBase>(Resolucao).Maximizar();

            var parameters = new NavigationParameters
            {
                {"ItemModuloCreator", 52},
                {"VoltarAction", (Action) (() => HelperObject.To<ResolucaoBase>(Resolucao).Restaurar())}
            };

            Navegar("RelatorioFichaView", navigationResult => { }, parameters);
        }

        private bool PodeVisualizar()
        {
            // Needs the VisualizarRelatorio permission and one of the two listed system functions,
            // and is off while the list is in selection mode.
            return Sessao.VerificarPermissao<MovimentacaoCtrc, VisualizarRelatorio>() &&
                   Otus.Infraestrutura.Models.DadosSistema.PodeExecutarFuncao(typeof (MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador),
                       typeof (MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria))
                   && !PodeSelecionar();
        }

        public bool PodeCancelar()
        {
            return Itens != null
                   && Itens.SelecionadoValido
                   && !Itens.Selecionado.Dto.Cancelado;
        }

        private void Cancelar()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Deseja realmente cancelar a movimentação selecionada?") !=
                MessageBoxResult.Yes)
                return;

            // Cancels on the server first. The returned DTO is the source for the optional edit
            // copy below.
            var movimentacaoCancelada =
                _service.Canal((IMovimentacaoCtrcModuleService x) => x.Cancelar(Itens.Selecionado.Dto.Id)).Result;

            if (DialogoFactory.MostrarDialogoSimNao("Deseja editar a movimentação cancelada?") == MessageBoxResult.Yes)
            {
                // Clearing the Id and the cancelled flag makes the add form treat the copy as a
                // new movement.
                movimentacaoCancelada.LimparId();
                movimentacaoCancelada.SetarCancelado(false);

                var parameters = new NavigationParameters()
                {
                    {typeof (MovimentacaoCtrcViewModel).Name, new MovimentacaoCtrcViewModel(movimentacaoCancelada)}
                };

                Navegar(typeof (MovimentacaoCtrcFichaAdicionarView).Name, navigationResult => { }, parameters);
                // Subscribed only on this path. The handler removes itself after the first
                // navigation event, so it refreshes the list just once.
                NavigationService.Navigated += NavigationServiceOnNavigated;
            }

            // Runs whether or not the user chose to edit, so the cancelled state shows up in the
            // grid.
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
        }

        private bool PodeImportarCte()
        {
            return Sessao.VerificarPermissao<MovimentacaoEntrada, ManterCompra>() && PodeAdicionar();
        }

        private void ImportarCte()
        {
            //pesquiar xml
            var arquivoPesquisado = PesquisarXml();
            // A blank path means the file dialog was cancelled, and nothing is imported.
            if (string.IsNullOrWhiteSpace(arquivoPesquisado)) return;

            try
            {
                var arquivoCte = File.ReadAllBytes(arquivoPesquisado);

                // The inner catch reports service errors itself and returns null, so the null
                // check below ends the import quietly. The outer catch covers errors from reading
                // the file.
                var ctrcDto = _executarProcessoService.AdicionarProcesso(() =>
                {
                    try
                    {
                        return _service.Canal((IImportacaoXmlModuleService service) => service.ObterMovimentacaoCtrcImportacaoXml(arquivoCte)).Result;
                    }
                    catch (Exception ex)
                    {
                        HelperException.ShowLastException(ex);
                        return null;
                    }
                });

                if (HelperObject.IsNull(ctrcDto)) return; 

                // The navigation is sent through the application dispatcher, so the view change
                // runs on the UI thread.
                Application.Current.Dispatcher.Invoke(()=> NavegarFicha(typeof(MovimentacaoCtrcFichaAdicionarView).Name, typeof(MovimentacaoCtrcViewModel),
                    ctrcDto));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        protected void NavegarFicha(string viewFicha, Type viewModel, MovimentacaoCtrcDto dto)
        {
            // The view model is created through its constructor that takes the DTO and is stored
            // under its type name, the key the form reads. The callback updates the list state
            // once navigation finishes.
            Navegar(viewFicha, AtualizarEstadoListaAdicionado, new NavigationParameters
            {
                {
                    viewModel.Name,
                    Activator.CreateInstance(viewModel, dto) as IViewModelPrincipal
                }
            });
        }

        private string PesquisarXml()
        {
            var openFileDialog = new OpenFileDialog
            {
                DefaultExt = ".xml",
                Filter = "Arquivos xml (*.xml)|*.xml"
            };

            var dialogResult = openFileDialog.ShowDialog();

            // Only an explicit false from the dialog gives an empty string. Otherwise the chosen
            // FileName is returned.
            if ((dialogResult.HasValue && !dialogResult.Value)) return string.Empty;

            return openFileDialog.FileName;
        }

        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            NavigationService.Navigated -= NavigationServiceOnNavigated;
            Pesquisa.Contexto.PesquisarCommand.Execute(1);
        }

        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand CancelarCommand { get; set; }
        public ICommand ImportarCteCommand { get; set; }

        private void AtualizarEstadoListaAdicionado(NavigationResult regionNavigationEventArgs)
        {
            // Result is a nullable bool. A false or null result leaves the list state unchanged.
            if (regionNavigationEventArgs.Result == true)
            {
                Itens.Estado.AlterarAdicao();
            }
        }
    }
}
