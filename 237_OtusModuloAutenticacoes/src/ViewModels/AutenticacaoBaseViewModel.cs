/*
 * Adds authentication behaviour shared by login screens. AutenticarCommand is enabled only when a
 * name, a password and a configured database exist, and a MongoDbConfiguradoEvent subscription
 * re-checks this on the main thread. The constructor also starts a fingerprint read that fills the
 * credentials and calls the subclass's AutenticarImpressaoDigital. Base Autenticar navigates to
 * the chosen view with a Token carrying the credentials.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Session;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Prism.Regions;
using System;
using System.Windows.Input;

namespace Otus.Modulo.Autenticacoes.ViewModels
{
    public abstract class AutenticacaoBaseViewModel : AcessoViewModel
    {
        /// <summary>
        /// Held so Dispose can cancel the event subscription.
        /// </summary>
        private IDisposable _subscription;
        private readonly IImpressaoDigitalService _impressaoDigitalService;       

        public bool FocoNaSenha
        {
            get { return GetProperty(() => FocoNaSenha); }
            set { SetProperty(() => FocoNaSenha, value); }
        }

        public abstract void AutenticarImpressaoDigital();

        protected AutenticacaoBaseViewModel(IEventPublisher eventPublisher, IImpressaoDigitalService impressaoDigitalService)
        {
            AutenticarCommand = new DelegateCommand<string>(Autenticar, PodeAutenticar);
            SetarFocoNaSenhaCommand = new DelegateCommand(SetarFoco);

            // The event can arrive off the UI thread, so RaiseCanExecuteChanged is marshalled to
            // the main thread to refresh the button state.
            _subscription = eventPublisher.GetEvent<MongoDbConfiguradoEvent>().Subscribe(@event =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    AutenticarCommand.RaiseCanExecuteChanged();
                });
            });

            // Assigned before ObterImpressaoDigital, which uses this field right away.
            _impressaoDigitalService = impressaoDigitalService;

            // Copied once at construction; later changes in the service are not reflected.
            UtilizaLeitorBiometrico = _impressaoDigitalService.UtilizaLeitorBiometrico;
            
            ObterImpressaoDigital();
        }

        /// <summary>
        /// Toggling changes the value on every command run, so a binding to FocoNaSenha sees a
        /// change each time.
        /// </summary>
        private void SetarFoco()
        {
            FocoNaSenha = !FocoNaSenha;
        }

        private void ObterImpressaoDigital()
        {
            _impressaoDigitalService.ObterImpressaoDigital(usuario =>
            {
                // A null user means no match, so nothing is filled and no login is attempted.
                if (usuario == null) return;


                // A name the user already typed is kept; only a blank one is taken from the
                // fingerprint.
                if (string.IsNullOrWhiteSpace(NomeUsuario))
                {
                    NomeUsuario = usuario.Nome;
                }

                Senha = usuario.Senha;

                ThreadPrincipal.Executar(AutenticarImpressaoDigital);

            }, exception => ThreadPrincipal.Executar(() =>
            {
                // Errors are ignored while someone is logged in and the session is not locked.
                if (!string.IsNullOrEmpty(DadosSistema.NomeUsuario) && !DadosSistema.Bloqueado)
                {
                    return;
                }

                // When the reader is busy the error is only shown; otherwise the user may retry,
                // which restarts the whole read recursively.
                if (_impressaoDigitalService.IsOcupado())
                {
                    HelperException.ShowLastException(exception);
                }
                else
                if (HelperException.ShowLastException(exception, "Tentar novamente?", true))
                {
                    ObterImpressaoDigital();
                }
            }));
        }

        public virtual void Autenticar(string view)
        {
            // The Token is built with empty first and last arguments; the result callback does
            // nothing.
            Navegar(view, result => { }, new NavigationParameters()
            {
                { "Token", new Token(string.Empty, NomeUsuario, Senha, string.Empty) }
            });

            // Runs after the navigation request; the token has already captured the password.
            Senha = string.Empty;
        }

        protected virtual bool PodeAutenticar(string arg)
        {
            return !string.IsNullOrEmpty(NomeUsuario) && !string.IsNullOrEmpty(Senha) && DadosSistema.BancoDadosConfigurado;
        }

        public DelegateCommand<string> AutenticarCommand { get; set; }
        
        public ICommand SetarFocoNaSenhaCommand { get; set; }

        /// <summary>
        /// Disposing the subscription first stops the event handler from touching this object after
        /// disposal.
        /// </summary>
        public override void Dispose()
        {
            _subscription?.Dispose();
            _subscription = null;
            base.Dispose();
        }

        public bool UtilizaLeitorBiometrico { get; protected set; } 
    }
}
