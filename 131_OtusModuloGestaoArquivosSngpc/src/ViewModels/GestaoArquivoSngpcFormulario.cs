using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using System;
using System.Linq;

namespace Otus.Modulo.GestaoArquivosSngpc.ViewModels
{
    /// <summary>
    /// Classe que representa o Formulário de Gestão do Arquivo Sngpc.
    /// </summary>
    public class GestaoArquivoSngpcFormulario : Formulario
    {
        private readonly Action<System.Collections.Generic.IEnumerable<ArquivoSngpcDto>> _consultarArquivos;

        /// <summary>
        /// Construtor.
        /// </summary>
        /// <param name="obterObjetos">Ação que obtém os objetos.</param>
        /// <param name="consultarArquivos">Consulta arquivos.</param>
        public GestaoArquivoSngpcFormulario(Action<DateTime, DateTime> obterObjetos,
            Action<System.Collections.Generic.IEnumerable<ArquivoSngpcDto>> consultarArquivos)
        {
            _consultarArquivos = consultarArquivos;

            // The tabs are built on the main thread because they create UI-bound view models.
            ThreadPrincipal.Executar(() => ProjetarAbas(obterObjetos));
        }

        /// <summary>
        /// Instância do sincronização.
        /// </summary>
        private SincronizacaoViewModel _sincronizacaoViewModel;
        /// <summary>
        /// Guarda a instância do viewmodel da Aba do Sincronizacao.
        /// </summary>
        private SincronizacaoAbaViewModel _sincronizacaoAbaViewModel;

        /// <summary>
        /// Indica se pode consultar arquivos.
        /// </summary>
        /// <param name="obj">Objeto passado como parametro.</param>
        public bool PodeConsultarArquivos(object obj)
        {
            // The command is enabled only while the synchronization tab is the selected one.
            return ViewModelAbaSelecionada.Is<SincronizacaoViewModel>();
        }

        public void ConsultarArquivos(object obj)
        {
            // The selection is read from the grid found inside the view passed as the command
            // parameter, so the parameter must be that view.
            var itens = _sincronizacaoViewModel.RetornarItensSelecionados(obj).ToListEmptyWhenNull();

            if (!itens.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum registro selecionado para consultar o resultado da validação", false);
                return;
            }

            // The ficha view model receives the selected rows and does the regulator queries and
            // the saving.
            _consultarArquivos(itens);
        }

        /// <summary>
        /// Projeta as abas do formulário.
        /// </summary>
        private void ProjetarAbas(Action<DateTime, DateTime> obterObjetos)
        {
            // The tab view model keeps the search action so that its Pesquisar command can ask the
            // ficha for files in the chosen range.
            _sincronizacaoViewModel = new SincronizacaoViewModel(obterObjetos);
            _sincronizacaoAbaViewModel = new SincronizacaoAbaViewModel(_sincronizacaoViewModel);
            AdicionarProjetarAbas(_sincronizacaoAbaViewModel);
        }
    }
}
