/*
 * Lock-screen view model. It shows the current session's user name and unlocks by passing the
 * entered password to the session service's Desbloquear. Fingerprint authentication and the typed
 * password both go through Autenticar, which ignores its view argument. Any exception is shown in
 * a dialog.
 */
using System;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Autenticacoes.ViewModels
{
    public class BloqueioViewModel : AutenticacaoBaseViewModel
    {
        private readonly IAutenticacaoService _autenticacaoService;
        
        public BloqueioViewModel(IAutenticacaoService autenticacaoService, IEventPublisher eventPublisher, IImpressaoDigitalService impressaoDigitalService)
            : base(eventPublisher, impressaoDigitalService)
        {
            _autenticacaoService = autenticacaoService;
            // The user name is copied once at construction, so it reflects the session as it was
            // at that moment.
            NomeUsuario = autenticacaoService.Instancia.Sessao.NomeUsuario;
        }
        public override void AutenticarImpressaoDigital()
        {
            Autenticar("BloqueioView");
        }

        public override void Autenticar(string view)
        {
            try { _autenticacaoService.Instancia.Desbloquear(Senha); }
            catch (Exception ex) { DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center); }
        }
    }
}
