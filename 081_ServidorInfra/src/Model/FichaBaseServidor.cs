/*
 * Base for form screens reached by navigation. The title is the given prefix plus the title text
 * of a throwaway TViewModel instance. When navigation parameters arrive, the view model stored
 * under TViewModel's type name is kept and, if no form exists yet, asked to create one. Leaving
 * the screen goes through ConfirmNavigationRequest, which asks the user whether to abandon changes
 * unless a flag set by Navegar or DisableConfirmOnClose skips that prompt once.
 */
using System;
using System.Linq.Expressions;
using Zenrizo.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Interactivity.InteractionRequest;
using Prism.Regions;

namespace Servidor.Infra.Model
{
    public class FichaBaseServidor<TDto, TViewModel> : NavigationBase, IConfirmNavigationRequest, IConfirmOnClose
        where TDto : class
        where TViewModel : class, new()
    {
        /// <summary>
        /// If TViewModel is not an IViewModelPrincipal, the cast yields null and the title is the
        /// prefix alone.
        /// </summary>
        protected FichaBaseServidor(string titulo)
            : base(titulo + (Activator.CreateInstance(typeof (TViewModel)) as IViewModelPrincipal)?.ToTituloFicha())
        {
            this.ParametroInformado += OnParametroInformado;

            FecharRequest = new InteractionRequest<Confirmation>();
        }

        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // When the entry is not an IViewModelPrincipal, the cast gives null and
            // CriarFormulario then leaves Formulario null.
            _viewModel = navigationParameters[typeof (TViewModel).Name] as IViewModelPrincipal;

            if (Formulario == null)
                CriarFormulario();
        }

        private IViewModelPrincipal _viewModel;

        protected virtual void CriarFormulario()
        {
            Formulario = _viewModel?.CriarFormulario();
        }

        public TDto DtoAtualizado { get; protected set; }

        private bool _semConfirmacao;

        public override void Navegar(string view, Action<NavigationResult> navigationResultAction, NavigationParameters navigationParameters)
        {
            // Setting the flag first lets the next ConfirmNavigationRequest pass without showing
            // the abandon prompt.
            _semConfirmacao = true;
            navigationParameters = navigationParameters ?? new NavigationParameters();
            base.Navegar(view, navigationResultAction, navigationParameters);
        }

        public IFormulario Formulario
        {
            get { return GetProperty<IFormulario>(() => Formulario); }
            set { SetProperty(() => Formulario, value); }
        }

        public InteractionRequest<Confirmation> FecharRequest { get; protected set; }

        protected event EventHandler AbandonouAlteracoesEvent;

        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (this._semConfirmacao)
            {
                // The skip is used once: after the reset the next request prompts again, and this
                // callback receives true.
                this._semConfirmacao = false;
                continuationCallback(!this._semConfirmacao);
            }
            else
            {
                FecharRequest.Raise(
                    new Confirmation
                    {
                        Content = "Sair e abandonar alterações?",
                        Title = "Ação"
                    },
                    confirmation =>
                    {
                        // Declining keeps the view alive; the abandon event is raised either way
                        // before navigation goes on or is cancelled.
                        KeepAlive = !confirmation.Confirmed;

                        OnAbandonouAlteracoesEvent();
                        continuationCallback(confirmation.Confirmed);
                    }
                    );
            }
        }

        public void DisableConfirmOnClose()
        {
            _semConfirmacao = true;
        }

        public override void Dispose()
        {
            ParametroInformado -= OnParametroInformado;
 
            Formulario?.Dispose();

            Formulario = null;
            FecharRequest = null;

            base.Dispose();
        }

        protected virtual void OnAbandonouAlteracoesEvent()
        {
            AbandonouAlteracoesEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
