/*
 * Runs server-side maintenance jobs that rebuild or extend stored search information for products
 * and services, revenue, instalments, people, account movements, recipient manifestations, service
 * invoices and marketplace listings. Each public command calls one private method that shows a
 * progress indicator, runs the matching IManutencaoService call on a BackgroundWorker, then hides
 * the indicator and shows either the error or a confirmation message. Every job shares the single
 * MostrarProgressBar property. No method takes input, so the view model reports itself valid
 * unconditionally.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Servidor.Infra.Interfaces;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class ManutencaoPesquisaViewModel : ServicoViewModelBase<ConfiguracaoServidorDto>
	{
		#region Variaveis

	    /// <summary>
	    /// Injected once through the constructor; every job method calls it only from inside a
	    /// DoWork handler, so its work runs off the UI thread.
	    /// </summary>
	    private readonly IManutencaoService _manutencaoService;
        
		#endregion

		#region Construtores

        /// <summary>
        /// The indicator starts collapsed, and each command wraps a parameterless method with no
        /// can-execute predicate, so every command can be invoked at any time.
        /// </summary>
        public ManutencaoPesquisaViewModel(IManutencaoService manutencaoService)
		{
			_manutencaoService = manutencaoService;
            MostrarProgressBar = Visibility.Collapsed;

            RecriarInformacoesPesquisaProdutoServicoCommand = new DelegateCommand(RecriarInformacoesPesquisaProdutoServico);
            RecriarInformacoesPesquisaReceitaCommand = new DelegateCommand(RecriarInformacoesPesquisaReceita);
            RecriarInformacoesPesquisaParcelasCommand = new DelegateCommand(RecriarInformacoesPesquisaParcelas);
            RecriarInformacoesPesquisaPessoaCommand = new DelegateCommand(RecriarInformacoesPesquisaPessoa);
            AdicionarValorInformacoesPesquisaMovimentoContaCommand = new DelegateCommand(AdicionarValorInformacoesPesquisaMovimentoConta);
            AdicionarInformacoesPesquisaManifestacaoDestinatarioCommand = new DelegateCommand(AdicionarInformacoesPesquisaManifestacaoDestinatario);
            RecriarInformacoesPesquisaNotaFiscalServicoCommand = new DelegateCommand(RecriarInformacoesPesquisaNotaFiscalServico);
            RecriarInformacoesPesquisaAnuncioMercadoLivreCommand = new DelegateCommand(RecriarInformacoesPesquisaAnuncioMercadoLivre);
		}

		#endregion
        
        #region Metodos

        /// <summary>
        /// The indicator is made visible before the worker starts, so it is already showing while
        /// the service call runs; the other seven job methods follow the same sequence and differ
        /// only in the service call and the message.
        /// </summary>
        private void RecriarInformacoesPesquisaProdutoServico()
		{
            MostrarProgressBar = Visibility.Visible;
            var backgroundWorker = new BackgroundWorker();

            // DoWork runs on a thread-pool thread; an exception thrown by the service is captured
            // by BackgroundWorker and handed to RunWorkerCompleted in args.Error instead of
            // propagating.
            backgroundWorker.DoWork += (sender, args) => { _manutencaoService.RecriarInformacoesPesquisaProdutoServico(); };
            // When started from a command on the WPF dispatcher, RunWorkerCompleted is raised back
            // on that thread, so updating the bound property and opening dialogs here happens on
            // the UI thread.
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                // Collapsed before the error check so the indicator hides on failure as well as on
                // success.
                MostrarProgressBar = Visibility.Collapsed;

                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error);
                    // Returning here keeps a failed run from also showing the success
                    // confirmation.
                    return;
                }

                // The confirmation dialog is passed as a lambda, so it is opened only when
                // DormirSync invokes it, together with the value 300.
                DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Informações de pesquisa do produto/serviço recriadas!"));
            };

            // Returns immediately after starting the worker, so the command does not block the UI
            // while the service call runs.
            backgroundWorker.RunWorkerAsync();
		}

        /// <summary>
        /// Same sequence as the product/service job, calling the revenue rebuild.
        /// </summary>
        private void RecriarInformacoesPesquisaReceita()
        {
            MostrarProgressBar = Visibility.Visible;
            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += (sender, args) => { _manutencaoService.RecriarInformacoesPesquisaReceita(); };
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;

                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error);
                    return;
                }

                DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Informações de pesquisa da receita recriadas!"));
            };

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Same sequence, calling the instalment rebuild; its confirmation text reports the
        /// information as added.
        /// </summary>
        private void RecriarInformacoesPesquisaParcelas()
        {
            MostrarProgressBar = Visibility.Visible;
            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += (sender, args) => { _manutencaoService.RecriarInformacoesPesquisaParcelas(); };
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;

                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error);
                    return;
                }

                DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Informações de pesquisa adicionadas!"));
            };

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Same sequence, calling the person rebuild.
        /// </summary>
        private void RecriarInformacoesPesquisaPessoa()
        {
            MostrarProgressBar = Visibility.Visible;
            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += (sender, args) => { _manutencaoService.RecriarInformacoesPesquisaPessoa(); };
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;

                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error);
                    return;
                }

                DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Informações de pesquisa da pessoa recriadas!"));
            };

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Same sequence, but the service call adds a value to existing account-movement search
        /// information rather than rebuilding it.
        /// </summary>
        private void AdicionarValorInformacoesPesquisaMovimentoConta()
        {
            MostrarProgressBar = Visibility.Visible;
            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += (sender, args) => { _manutencaoService.AdicionarValorInformacoesPesquisaMovimentoConta(); };
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;

                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error);
                    return;
                }

                DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Valor adicionado nas informações de pesquisa dos movimentos da conta!"));
            };

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Same sequence, with a service call that adds new fields to the recipient manifestation
        /// search information.
        /// </summary>
        private void AdicionarInformacoesPesquisaManifestacaoDestinatario()
        {
            MostrarProgressBar = Visibility.Visible;
            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += (sender, args) => { _manutencaoService.AdicionarInformacoesPesquisaManifestacaoDestinatario(); };
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;

                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error);
                    return;
                }

                DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Novos campos adicionados nas informações de pesquisa das manifestações do destinatário!"));
            };

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Same sequence, calling the service invoice rebuild.
        /// </summary>
        private void RecriarInformacoesPesquisaNotaFiscalServico()
        {
            MostrarProgressBar = Visibility.Visible;
            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += (sender, args) => { _manutencaoService.RecriarInformacoesPesquisaNotaFiscalServico(); };
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;

                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error);
                    return;
                }

                DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Informações de pesquisa das notas fiscais de serviço recriadas!"));
            };

            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Same sequence, calling the marketplace listing rebuild.
        /// </summary>
        private void RecriarInformacoesPesquisaAnuncioMercadoLivre()
        {
            MostrarProgressBar = Visibility.Visible;
            var backgroundWorker = new BackgroundWorker();

            backgroundWorker.DoWork += (sender, args) => { _manutencaoService.RecriarInformacoesPesquisaAnuncioMercadoLivre(); };
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;

                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error);
                    return;
                }

                DormirSync(300, () => DialogoFactory.MostrarDialogoConfirma("Informações de pesquisa dos anúncios do mercado livre recriadas!"));
            };

            backgroundWorker.RunWorkerAsync();
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Backed by GetProperty/SetProperty, which store the value by property name and raise
        /// PropertyChanged, so the bound progress bar follows each change made by the job methods.
        /// </summary>
        public Visibility MostrarProgressBar
        {
            get { return GetProperty(() => MostrarProgressBar); }
            set { SetProperty(() => MostrarProgressBar, value); }
        }

		/// <summary>
		/// Assigned once in the constructor; each command maps to exactly one job method.
		/// </summary>
		public ICommand RecriarInformacoesPesquisaProdutoServicoCommand { get; set; }
        public ICommand RecriarInformacoesPesquisaReceitaCommand { get; set; }
        public ICommand RecriarInformacoesPesquisaParcelasCommand { get; set; }
        public ICommand RecriarInformacoesPesquisaPessoaCommand { get; set; }
        public ICommand AdicionarValorInformacoesPesquisaMovimentoContaCommand { get; set; }
        public ICommand AdicionarInformacoesPesquisaManifestacaoDestinatarioCommand { get; set; }
        public ICommand RecriarInformacoesPesquisaNotaFiscalServicoCommand { get; set; }
        public ICommand RecriarInformacoesPesquisaAnuncioMercadoLivreCommand { get; set; }

		/// <summary>
		/// Returns true without checking any state.
		/// </summary>
		public override bool Valido
		{
            get { return true; }
		}

		#endregion
	}
}
