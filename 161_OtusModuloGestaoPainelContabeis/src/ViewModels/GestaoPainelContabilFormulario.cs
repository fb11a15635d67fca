/*
 * Panel form that builds three tabs (synchronization, fiscal-file upload and report upload) and
 * wires each to callbacks supplied by the caller. It also lets the user force resynchronization of
 * rows chosen in the synchronization tab. Both upload tabs share the same history-reload callback.
 */
using MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Otus.Modulo.GestaoPainelContabeis.ViewModels
{
    public class GestaoPainelContabilFormulario : Formulario
    {
        /// <summary>
        /// Marks the given objects as not synchronized; it is called only with a non-empty
        /// selection.
        /// </summary>
        private readonly Action<IEnumerable<ObjetoZenrizoContabilDto>> _setarNaoSincronizado;
        private readonly Action<ArquivoZenrizoContabilDto> _salvarHistoricoArquivo;

        private SincronizacaoViewModel _sincronizacaoViewModel;
        private SincronizacaoAbaViewModel _sincronizacaoAbaViewModel;

        public GestaoPainelContabilFormulario(Action<DateTime, DateTime> obterObjetos, Action obterHistoricoArquivos, Action<IEnumerable<ObjetoZenrizoContabilDto>> setarNaoSincronizado, Action<ArquivoZenrizoContabilDto> salvarHistoricoArquivo)
        {
            _setarNaoSincronizado = setarNaoSincronizado;
            _salvarHistoricoArquivo = salvarHistoricoArquivo;

            // Tabs are built through the main-thread dispatcher, and then the first tab is
            // selected.
            ThreadPrincipal.Executar(() =>
            {
                ProjetarAbas(obterObjetos, obterHistoricoArquivos);
            });

            PosicionarNaPrimeiraAba();
        }

        /// <summary>
        /// True only when a parameter is given and the selected tab's view model is the
        /// synchronization one, which keeps ForcarSincronismo from running on another tab.
        /// </summary>
        public bool PodeForcarSincronismo(object obj)
            => HelperObject.IsNotNull(obj) && HelperObject.Is<SincronizacaoViewModel>(ViewModelAbaSelecionada);


        public void ForcarSincronismo(object obj)
        {
            // A null result becomes an empty list, so it falls into the 'nothing selected' dialog.
            var selecionados = _sincronizacaoViewModel.RetornarItensSelecionados(obj).ToListEmptyWhenNull();

            if (!selecionados.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum registro selecionado para sincronizar", false, HorizontalAlignment.Center);
                return;
            }

            _setarNaoSincronizado(selecionados);
        }

        private void ProjetarAbas(Action<DateTime, DateTime> obterObjetos, Action obterHistoricoArquivos)
        {
            // Kept in a field because ForcarSincronismo reads the selection from it.
            _sincronizacaoViewModel = new SincronizacaoViewModel(obterObjetos);
            _sincronizacaoAbaViewModel = new SincronizacaoAbaViewModel(_sincronizacaoViewModel);

            AdicionarProjetarAbas(
                _sincronizacaoAbaViewModel,
                new EnviarArquivoFiscalAbaViewModel(new EnviarArquivoFiscalViewModel(obterHistoricoArquivos)),
                new EnviarRelatorioAbaViewModel(new EnviarRelatorioViewModel(_salvarHistoricoArquivo, obterHistoricoArquivos)));
        }
    }
}
