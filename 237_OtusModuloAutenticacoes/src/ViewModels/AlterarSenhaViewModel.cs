/*
 * Screen model for changing the logged-in user's password. Autenticar checks the typed current
 * password against the user fetched from the service and checks the confirmation. It then saves
 * the new password, logs out, shows a notice and ends the process so the next login uses the
 * change. Closing the view needs the current password, which is used to unlock the session.
 */
using System;
using System.Diagnostics;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using System.Windows;

namespace Otus.Modulo.Autenticacoes.ViewModels
{
    public class AlterarSenhaViewModel : AutenticacaoBaseViewModel
    {
        private readonly IAutenticacaoService _autenticacaoService;

        public AlterarSenhaViewModel(IAutenticacaoService autenticacaoService, 
                                    IEventPublisher eventPublisher, IImpressaoDigitalService impressaoDigitalService) : base(eventPublisher, impressaoDigitalService)
        {
            _autenticacaoService = autenticacaoService;
            // Prefills the user name from the current session, so the user only types passwords.
            NomeUsuario = autenticacaoService.Instancia.Sessao.NomeUsuario;
        }

        /// <summary>
        /// A fingerprint read fills Senha in the base class and lands here, running the same
        /// password change as the button.
        /// </summary>
        public override void AutenticarImpressaoDigital()
        {
            Autenticar("AlterarSenhaView");
        }

        public string NovaSenha
        {
            get { return GetProperty(() => NovaSenha); }
            set { SetProperty(() => NovaSenha, value); }
        }

        public string SenhaConfirmada
        {
            get { return GetProperty(() => SenhaConfirmada); }
            set { SetProperty(() => SenhaConfirmada, value); }
        }

        /// <summary>
        /// Overrides the base navigation entirely; the view argument is not used. Any failure,
        /// including the two validation exceptions, is caught and its message shown in a dialog.
        /// </summary>
        public override void Autenticar(string view)
        {
            try
            {
                var usuarioLogado = DadosSistema.GetService().Canal<IUsuarioModuleService, UsuarioDto>(service => service.ObterUsuarioLogado());

                // A null current password is rejected before the comparison, so an empty field
                // never passes.
                if (Senha == null || Senha != usuarioLogado.Senha)
                {
                    throw  new Exception("Senha atual inválida.");
                }

                // The confirmation is compared only when a new password was typed; for example
                // NovaSenha "abc" and SenhaConfirmada "abd" raise the mismatch message.
                if (NovaSenha != null && SenhaConfirmada != NovaSenha)
                {
                    throw new Exception("A senha não é igual a confirmação.");
                }

                usuarioLogado.Senha = NovaSenha;

                DadosSistema.GetService().Canal<IUsuarioModuleService>(service => service.AtualizarSenha(usuarioLogado));

                // Logout and termination follow the save, so the running session never continues
                // with the old credentials.
                _autenticacaoService.Instancia.ExecutarLogOut();

                DialogoFactory.MostrarDialogoConfirma("O sistema será fechado. Um novo login deve ser realizado para assumir as alterações", false, HorizontalAlignment.Center);

                Process.GetCurrentProcess().Kill();

            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Leaving the screen requires the current password; when it is blank the user is told and
        /// nothing else happens, otherwise it unlocks the session.
        /// </summary>
        public override void FecharView()
        {
            try
            {
                if (MelriRa.Infrastructure.Crosscutting.Helper.HelperString.IsNullOrEmpty(Senha))
                {
                    DialogoFactory.MostrarDialogoConfirma("Informe a senha atual para retornar", false, HorizontalAlignment.Center);
                    return;
                }

                _autenticacaoService.Instancia.Desbloquear(Senha);

            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }
    }
}
