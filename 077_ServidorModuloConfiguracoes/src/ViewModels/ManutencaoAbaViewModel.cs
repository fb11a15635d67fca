/*
 * Provides the maintenance tabs and the dashboard load action. Three tab view models only pass a
 * fixed title and subtitle, together with the wrapped view model, to AbaAuxiliarViewModelBase.
 * ManutencaoDigiWebViewModel checks DataReferencia, asks for confirmation, shows a progress bar
 * and starts GerarCargaMovimentacoesDashboardAsync. A continuation then hides the bar and reports
 * the error or completion.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Servidor.Infra.Interfaces;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class ManutencaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ManutencaoAbaViewModel(IViewModelDtoBase viewModel)
            : base("MANUTENÇÃO", "Métodos para suporte", viewModel)
        {
        }
    }

    public class ManutencaoDigiWebAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ManutencaoDigiWebAbaViewModel(IViewModelDtoBase viewModel)
            : base("Dashboard ZenriZo", "Gerar carga", viewModel)
        {
        }
    }

    public class ManutencaoDigiWebViewModel : ServicoViewModelBase<ConfiguracaoServidorDto>
    {
        private readonly IManutencaoService _manutencaoService;

        public ManutencaoDigiWebViewModel(IManutencaoService manutencaoService)
        {
            _manutencaoService = manutencaoService;
            GerarCargaCommand = new DelegateCommand(GerarCarga);
            // The progress bar stays hidden until a run starts, and the reference date defaults to
            // today.
            MostrarProgressBar = Visibility.Collapsed;
            DataReferencia = DateTime.Today;
        }

        public Visibility MostrarProgressBar
        {
            get { return GetProperty(() => MostrarProgressBar); }
            set { SetProperty(() => MostrarProgressBar, value); }
        }

        public DateTime DataReferencia
        {
            get { return GetProperty(() => DataReferencia); }
            set { SetProperty(() => DataReferencia, value); }
        }

        private void GerarCarga()
        {
            try
            {
                // Years before 2000 are rejected; the exception is caught below and shown like any
                // other error.
                if (DataReferencia.Year < 2000)
                    throw new Exception("Período não permitido.");

                // The prompt shows only the four-digit year, although the full DataReferencia is
                // passed to the service.
                var result = DialogoFactory.MostrarDialogoSimNao($"Gerar carga para o ano {DataReferencia:yyyy}?", alinhamento: HorizontalAlignment.Center);

                if (result != MessageBoxResult.Yes)
                    return;

                MostrarProgressBar = Visibility.Visible;

                // GerarCarga returns right after starting the task, so the catch below only covers
                // synchronous failures; faults of the task itself are handled in the continuation.
                _manutencaoService
                    .GerarCargaMovimentacoesDashboardAsync(DataReferencia)
                    .ContinueWith(task =>
                    {
                        // The bar is hidden before the outcome is checked, so a failed run hides
                        // it too.
                        MostrarProgressBar = Visibility.Collapsed;

                        if (task.IsFaulted)
                        {
                            // task.Exception is an AggregateException that wraps the service's
                            // failure.
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        DialogoFactory.MostrarDialogoConfirma("Concluído!", alinhamento: HorizontalAlignment.Center);
                    });
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        public ICommand GerarCargaCommand { get; set; }
    }

    public class ManutencaoPesquisaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ManutencaoPesquisaAbaViewModel(IViewModelDtoBase viewModel)
            : base("PESQUISA", "Métodos para suporte/revenda", viewModel)
        {
        }
    }
}
