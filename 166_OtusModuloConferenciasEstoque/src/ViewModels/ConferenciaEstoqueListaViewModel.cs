/*
 * List screen view model for stock-count records. It wires commands to mark items, print the
 * current one and merge several selected ones through the module service. Selection state lives in
 * the inherited Itens collection, and both the selection-count text and the merge guard read it
 * through ItensSelecionados. Merging asks for confirmation, shows a loader and calls the service.
 * It then replaces the list contents with the service's result on the main thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.ConferenciasEstoque.Reports;
using Otus.Modulo.ConferenciasEstoque.Views;

namespace Otus.Modulo.ConferenciasEstoque.ViewModels
{
    public class ConferenciaEstoqueListaViewModel : ListaEntity<ConferenciaEstoqueDto, ConferenciaEstoqueViewModel, IConferenciaEstoqueModuleService, ConferenciaEstoque>
    {
        public ConferenciaEstoqueListaViewModel(ISessao sessao, 
                                                IEntityAtivos<ConferenciaEstoqueDto, IConferenciaEstoqueModuleService> ativos,
                                                IEntityInativos<ConferenciaEstoqueDto, IConferenciaEstoqueModuleService> inativos) :
            base(sessao, typeof(ConferenciaEstoqueFichaAdicionarView).Name, typeof(ConferenciaEstoqueFichaAtualizarView).Name, ativos, inativos)
        {
            // The space-bar command acts on the current item Itens.Selecionado and is enabled only
            // while that selection is valid. The parameterised command instead receives the item
            // from the view.
            SelecionarItemUtilizandoBarraDeEspacoCommand = new DelegateCommand(SelecionarItem, PodeSelecionarItem);
            SelecionarItemCommand = new DelegateCommand<ConferenciaEstoqueViewModel>(SelecionarItem);
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            UnificarCommand = new AsyncCommand(Unificar, PodeUnificar);
        }

        private bool PodeSelecionarItem() => HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido;

        private void SelecionarItem()
        {
            ConferenciaEstoqueViewModel item = Itens.Selecionado;
            if (HelperObject.IsNull(item)) { return; }
            // InformacaoItensSelecionados has no setter, so it is re-raised by hand after every
            // selection change to refresh its binding.
            item.Selecionar();
            RaisePropertyChanged(() => InformacaoItensSelecionados);
        }

        private void SelecionarItem(ConferenciaEstoqueViewModel item)
        {
            if (HelperObject.IsNull(item)) { return; }
            // This overload only moves the current item; unlike the space-bar path it does not
            // call Selecionar on it.
            Itens.Selecionado = item;
            RaisePropertyChanged(() => InformacaoItensSelecionados);
        }

        /// <summary>
        /// With zero or one selected item the text is empty; with three it reads "3 itens
        /// selecionados".
        /// </summary>
        public string InformacaoItensSelecionados => ItensSelecionados.Count() <= 1 ? string.Empty : $"{ItensSelecionados.Count()} itens selecionados";

        public IEnumerable<ConferenciaEstoqueDto> ItensSelecionados => Itens?.ObterDtoItensSelecionados();

        private void Imprimir()
        {
            // Prints the single current item, not the multi-selection, and opens a preview dialog.
            ImpressoConferenciaEstoque impresso = new ImpressoConferenciaEstoque(Itens.ObterDtoItemSelecionado());
            impresso.Processar().ShowPreviewDialog();
        }

        private bool PodeImprimir() => Itens != null && Itens.SelecionadoValido;

        private async Task Unificar()
        {
            MessageBoxResult result = DialogoFactory.MostrarDialogoSimNao("As conferências de estoque selecionadas serão desativadas. Deseja continuar?");
            if (result != MessageBoxResult.Yes) { return; }

            LoaderProcessoService.MostrarLoader("Unificando conferências de estoque...");

            // Select is deferred, so the ids are read from the selection when the service call
            // enumerates them.
            IEnumerable<string> conferenciasSelecionadas = ItensSelecionados.Select(x => x.Id);
            // The continuation runs after the service call on either outcome, so the loader is
            // hidden whether it failed or succeeded.
            await DadosSistema.GetService().Canal((IConferenciaEstoqueModuleService x) => x.Unificar(conferenciasSelecionadas)).ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();

                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
                else
                {
                    // Changes to the bound collection are marshalled to the main thread because
                    // the continuation may run elsewhere.
                    ThreadPrincipal.Executar(() =>
                    {
                        Itens.Limpar();
                        // The list now shows only the records returned by the merge, with the
                        // first one positioned as current.
                        Itens.Adicionar(task.Result);
                        Itens.PosicionarPrimeiroRegistro();
                    });
                }
            });
        }

        /// <summary>
        /// Merging needs at least two selected items; a single selection keeps the command
        /// disabled.
        /// </summary>
        private bool PodeUnificar() => Itens != null && ItensSelecionados.Count() > 1;

        public ICommand SelecionarItemUtilizandoBarraDeEspacoCommand { get; set; }
        public ICommand SelecionarItemCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand UnificarCommand { get; set; }
    }
}
