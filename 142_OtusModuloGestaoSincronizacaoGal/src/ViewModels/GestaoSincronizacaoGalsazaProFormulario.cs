/*
 * Composes the record form from two tabs. One searches and requeues synchronizations, the other
 * generates retroactive movements. The actions it receives come from the record view model, so the
 * UI commands call back into the service layer through it. Requeuing reads the selected rows from
 * the synchronization tab's grid and forwards them only when at least one row is selected.
 */
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro;
using MelriRa.Infrastructure.Crosscutting.Filtro;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.GestaoSincronizacaoGalsazaPro.ViewModels
{
    public class GestaoSincronizacaoGalsazaProFormulario : Formulario
    {
        /// <summary>
        /// Kept after construction because Reenfileirar calls it later; the other two actions are
        /// handed straight to the tab view models.
        /// </summary>
        private readonly Action<IEnumerable<VendaSincronizacaoGalsazaProDto>> _reenfileirar;
        private SincronizacaoViewModel _sincronizacaoViewModel;
        private SincronizacaoAbaViewModel _sincronizacaoAbaViewModel;
        private MovimentacoesRetroativasViewModel _movimentacoesRetroativasViewModel;
        private MovimentacoesRetroativasAbaViewModel _movimentacoesRetroativasAbaViewModel;

        public GestaoSincronizacaoGalsazaProFormulario(Action<DateTime, DateTime> obterObjetos, Action<IEnumerable<VendaSincronizacaoGalsazaProDto>> reenfileirar, Action<DateTime, DateTime> gerarRetroativas)
        {
            _reenfileirar = reenfileirar;

            // The tabs are built through ThreadPrincipal.Executar before the form moves to its
            // first tab.
            ThreadPrincipal.Executar(() => ProjetarAbas(obterObjetos, gerarRetroativas));

            PosicionarNaPrimeiraAba();
        }

        /// <summary>
        /// Enabled only when a command parameter is present and the selected tab's view model is a
        /// SincronizacaoViewModel.
        /// </summary>
        public bool PodeReenfileirar(object obj)
        {
            return obj.IsNotNull() && ViewModelAbaSelecionada.Is<SincronizacaoViewModel>();
        }

        public void Reenfileirar(object obj)
        {
            // The parameter is expected to be the view element that holds the grid;
            // SincronizacaoViewModel throws if it finds no grid with the expected name.
            var itens = _sincronizacaoViewModel.RetornarItensSelecionados(obj).ToListEmptyWhenNull();

            // An empty selection shows a dialog and never reaches the service.
            if (!itens.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum registro selecionado para sincronizar", false, System.Windows.HorizontalAlignment.Center);
                return;
            }

            _reenfileirar(itens);
        }

        void ProjetarAbas(Action<DateTime, DateTime> obterObjetos, Action<DateTime, DateTime> gerarRetroativas)
        {
            _sincronizacaoViewModel = new SincronizacaoViewModel(obterObjetos);
            _sincronizacaoAbaViewModel = new SincronizacaoAbaViewModel(_sincronizacaoViewModel);

            _movimentacoesRetroativasViewModel = new MovimentacoesRetroativasViewModel(gerarRetroativas);
            _movimentacoesRetroativasAbaViewModel = new MovimentacoesRetroativasAbaViewModel(_movimentacoesRetroativasViewModel);

            // The synchronization tab is passed before the retroactive tab.
            AdicionarProjetarAbas(_sincronizacaoAbaViewModel, _movimentacoesRetroativasAbaViewModel);
        }
    }
}
