/*
 * Form for the synchronization screen that builds its single tab and holds the user-facing rules
 * for the two sync actions. The service work is left to delegates received in the constructor. The
 * constructor stores the update delegates and, through ThreadPrincipal.Executar, creates a
 * SincronizacaoViewModel tied to the search delegate and wraps it in a SincronizacaoAbaViewModel
 * tab. ForcarSincronismo takes the rows selected in that tab's grid and passes them to the
 * not-synchronized delegate. SetarSincronizado asks for confirmation before marking everything as
 * synchronized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.GestaoSincronizacoesScanntech.ViewModels
{
    public class GestaoSincronizacaoScanntechFormulario : Formulario
    {
        #region Campos

        private readonly Action<IEnumerable<ObjetoSincronizacaoScanntechDto>> _setarNaoSincronizado;
        private readonly Action _setarSincronizado;
        private SincronizacaoViewModel _sincronizacaoViewModel;
        private SincronizacaoAbaViewModel _sincronizacaoAbaViewModel;

        #endregion Campos

        #region Construtores

        public GestaoSincronizacaoScanntechFormulario(Action<DateTime, DateTime> obterObjetos, Action<IEnumerable<ObjetoSincronizacaoScanntechDto>> setarNaoSincronizado, Action setarSincronizado)
        {
            _setarNaoSincronizado = setarNaoSincronizado;
            _setarSincronizado = setarSincronizado;

			// The tab view models are assigned only inside this callback. ForcarSincronismo reads
			// _sincronizacaoViewModel, so it depends on the callback having run.
			ThreadPrincipal.Executar(() => ProjetarAbas(obterObjetos));
        }

        #endregion Construtores

        #region Métodos

        /// <summary>
        /// obj is the element searched for the grid. A null obj, or a selected tab of another type,
        /// disables the action.
        /// </summary>
        public bool PodeForcarSincronismo(object obj)
        {
            return HelperObject.IsNotNull(obj) && HelperObject.Is<SincronizacaoViewModel>(ViewModelAbaSelecionada);
        }

        public void ForcarSincronismo(object obj)
        {
            // Materialized once, so the emptiness check and the delegate see the same rows. This
            // throws if no grid named SelecaoObjetos is found under obj.
            var referencias = _sincronizacaoViewModel.RetornarItensSelecionados(obj).ToListEmptyWhenNull();

            if (!referencias.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum registro selecionado para sincronizar", false, HorizontalAlignment.Center);
            }
            else
            {
                _setarNaoSincronizado(referencias);
            }
        }

        public bool PodeSetarSincronizado()
        {            
            return HelperObject.Is<SincronizacaoViewModel>(ViewModelAbaSelecionada);
        }

        public void SetarSincronizado()
        {
            // Any answer other than Yes leaves the records unchanged.
            if (DialogoFactory.MostrarDialogoSimNao("Alterar situação de todos os registros para sincronizado?", false, 0, HorizontalAlignment.Center) == MessageBoxResult.Yes)
            {
                _setarSincronizado();
            }
        }

		private void ProjetarAbas(Action<DateTime, DateTime> obterObjetos)
		{
			_sincronizacaoViewModel = new SincronizacaoViewModel(obterObjetos);
			_sincronizacaoAbaViewModel = new SincronizacaoAbaViewModel(_sincronizacaoViewModel);

			AdicionarProjetarAbas(_sincronizacaoAbaViewModel);
		}

        #endregion Métodos
    }

    public class SincronizacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public SincronizacaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("SINCRONIZAÇÃO", "Resumo das sincronizações", viewModel)
        {
        }
    }
}
