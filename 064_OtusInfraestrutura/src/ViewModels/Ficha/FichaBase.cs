using Prism.Interactivity.InteractionRequest;
using Prism.Regions;
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Linq.Expressions;

namespace Otus.Infraestrutura.ViewModels.Ficha
{
    /// <summary>
    ///     Representa uma ficha base.
    /// </summary>
    /// <typeparam name="TDto">Entidade de domínio da ficha.</typeparam>
    /// <typeparam name="TViewModel">Entidade da viewmodel a ser confirmada o fechamento.</typeparam>
    public abstract class FichaBase<TDto, TViewModel> : NavigationBase, IConfirmNavigationRequest, IConfirmOnClose
            where TDto : class
            where TViewModel: class
    {
        #region Fields
        private readonly string _titulo;
        /// <summary>
        /// Set when the next navigation should skip the discard prompt; the flag is used once and
        /// cleared in ConfirmNavigationRequest.
        /// </summary>
        private bool _semConfirmacao;
        private IViewModelPrincipal _viewModel;
        #endregion

        #region Construtors
        /// <summary>
        ///     Inicializa uma nova instância da classe <see cref = "FichaBase{TDto, TViewModel}" />.
        /// </summary>
        /// <param name="titulo">Título da ficha.</param>
        protected FichaBase(string titulo) : base (titulo)
        {
            _titulo = titulo;
            ParametroInformado += OnParametroInformado;
            FecharRequest = new InteractionRequest<Confirmation>();
        }
        #endregion

        #region Events
        /// <summary>
        ///  Evento para identificar quando abrir a confirmação para abandonar as alterações.
        /// </summary>
        protected event EventHandler AbandonouAlteracoesEvent;
        #endregion

        #region Overrides

        /// <summary>
        /// Ao informar parametro de navegação.
        /// </summary>
        /// <param name="sender">Indica o remetente do evento.</param>
        /// <param name="navigationParameters">Parâmetros de navegação.</param>
        protected virtual void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The view model is looked up in the parameters under the simple name of TViewModel;
            // when it is missing or of another type, the title gets no suffix and no form is
            // created.
            _viewModel = navigationParameters[typeof(TViewModel).Name] as IViewModelPrincipal;
            Titulo = $"{_titulo}{_viewModel?.ToTituloFicha()}";
            // The form is created only the first time, so passing parameters again keeps the
            // existing form and what the user typed.
            if(Formulario.IsNull()) {
                CriarFormulario();
            }
        }

        /// <summary>
        /// Cria fornecedor de informações para a view da ficha.
        /// </summary>
        protected virtual void CriarFormulario()
        {
            Formulario = _viewModel?.CriarFormulario();
        }

        /// <summary>
        ///     Navega até uma tela com parâmetros e verificação para navegar.
        /// </summary>
        /// <param name="view">Tela a ser aberta.</param>
        /// <param name="navigationResultAction">Ação executada quando encontrada a tela.</param>
        /// <param name="navigationParameters">Parâmetros a serem utilizados na navegação e passados para a tela encontrada.</param>
        public override void Navegar(string view, Action<NavigationResult> navigationResultAction, NavigationParameters navigationParameters)
        {
            // Navigation started from this screen itself does not ask to discard changes.
            _semConfirmacao = true;
            base.Navegar(view, navigationResultAction, navigationParameters);
        }
        #endregion

        #region Properties Backing Fields
        /// <summary>
        ///     Dto com alterações realizadas na ficha.
        /// </summary>
        public TDto DtoAtualizado { get; protected set; }
        /// <summary>
        /// Formulário a ser utilizado na ficha.
        /// </summary>
        public IFormulario Formulario
        {
            get => GetProperty(() => Formulario);
            set => SetProperty(() => Formulario, value);
        }
        /// <summary>
        ///     Pergunta se deseja abandonar as alteração antes de sair.
        /// </summary>
        public InteractionRequest<Confirmation> FecharRequest { get; protected set; }
        #endregion

        #region Methods
        /// <summary>
        ///     Pergunta caso deseje abandona as alterações antes de sair.
        /// </summary>
        /// <param name="navigationContext">Parâmetros de navegação para a confirmação.</param>
        /// <param name="continuationCallback">Callback do processo de confirmação</param>
        public virtual void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (_semConfirmacao) {
                _semConfirmacao = false;
                // The flag has just been reset, so this always passes true and navigation
                // continues.
                continuationCallback(!_semConfirmacao);
                return;
            }

            // Confirming leaves the view and drops it from memory; cancelling keeps it alive. The
            // abandon event is raised whichever answer is given.
            FecharRequest.Raise(new Confirmation { Content = "Sair e abandonar alterações?", Title = "Ação" }, (confirmation) => { KeepAlive = !confirmation.Confirmed; OnAbandonouAlteracoesEvent(); continuationCallback(confirmation.Confirmed); });
        }
        #endregion
        /// <summary>
        /// Indica se a confirmação será realizada ao fechar a tela.
        /// </summary>
        public void DisableConfirmOnClose()
        {
            _semConfirmacao = true;
        }
        /// <summary>
        /// Dispose de recursos da classe.
        /// </summary>
        public override void Dispose()
        {
            // Unsubscribed first so a late parameter event cannot rebuild the form after it has
            // been disposed.
            ParametroInformado -= OnParametroInformado;
            Formulario?.Dispose();
            Formulario = null;
            FecharRequest = null;
            base.Dispose();
        }
        /// <summary>
        /// Faz chamada do evento para abandonar alterações da ViewModel.
        /// </summary>
        protected virtual void OnAbandonouAlteracoesEvent()
        {
            AbandonouAlteracoesEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
