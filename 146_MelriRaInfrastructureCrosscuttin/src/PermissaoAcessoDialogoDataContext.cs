/*
 * Data context for an access-permission dialog with user and password fields. It is assembled with
 * a fluent builder: Criar gives an empty instance, the Com methods store the message, the confirm
 * function and a fingerprint callback, and Build creates a separate instance through the full
 * constructor. Confirmar delegates to the base dialog and, for a 15-character user entry, clears
 * the fields and moves focus.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class PermissaoAcessoDialogoDataContext : DialogoDataContext
    {
        private Action<IDialogo> _obterImpressaoDigital;

        protected PermissaoAcessoDialogoDataContext()
        {

        }

        /// <summary>
        /// The callback is invoked here with the new dialog, so it must be non-null. Build
        /// therefore requires ComObterImpressaoDigital to have been called first.
        /// </summary>
        protected PermissaoAcessoDialogoDataContext(string mensagem, Func<IDialogo, Task<bool>> func, Action<IDialogo> obterImpressaoDigital)
            : base(mensagem, false, HorizontalAlignment.Center, true)
        {
            Func = func;
            _obterImpressaoDigital = obterImpressaoDigital;
            _obterImpressaoDigital(this);
        }

        #region Titulo

        public override string Titulo => "Permissão de acesso";

        #endregion

        #region Usuario

        public string Usuario
        {
            get { return GetProperty(() => Usuario); }
            set { SetProperty(() => Usuario, value); }
        }
        #endregion

        #region Senha

        public string Senha
        {
            get { return GetProperty(() => Senha); }
            set { SetProperty(() => Senha, value); }
        }
        #endregion

        #region FocoNoUsuario

        public bool FocoNoUsuario
        {
            get { return GetProperty(() => FocoNoUsuario); }
            set { SetProperty(() => FocoNoUsuario, value); }
        }
        #endregion

        /// <summary>
        /// Flipping the flag raises a property change on every call, even when it was already set.
        /// </summary>
        public override void ControlarFoco()
        {
            FocoNoUsuario = !FocoNoUsuario;
        }

        public static PermissaoAcessoDialogoDataContext Criar()
        {
            return new PermissaoAcessoDialogoDataContext();
        }

        public PermissaoAcessoDialogoDataContext ComMensagem(string mensagem)
        {
            Mensagem = mensagem;
            return this;
        }

        public PermissaoAcessoDialogoDataContext ComFunc(Func<IDialogo, Task<bool>> func)
        {
            Func = func;
            return this;
        }

        public PermissaoAcessoDialogoDataContext ComObterImpressaoDigital(Action<IDialogo> obterImpressaoDigital)
        {
            _obterImpressaoDigital = obterImpressaoDigital;
            return this;
        }

        /// <summary>
        /// Returns a new instance; the builder object stays separate and is not run.
        /// </summary>
        public PermissaoAcessoDialogoDataContext Build()
        {
            return new PermissaoAcessoDialogoDataContext(
               mensagem: Mensagem,
               func: Func,
               obterImpressaoDigital: _obterImpressaoDigital);
        }

        /// <summary>
        /// With an empty password and a 15-character user, the base confirmation starts and the
        /// user field is cleared at once, without waiting for it. In every other case, the fields
        /// are reset only after the base task ends.
        /// </summary>
        public override Task Confirmar()
        {
            if (HelperString.IsNullOrEmpty(Senha))
            {
                if (Usuario?.Length == 15)
                {
                    var task = base.Confirmar();
                    Usuario = null;
                    ControlarFoco();
                    return task;
                }
            }

            // The returned task is the continuation, so it completes only after any reset. The
            // reset happens only when the warning contains the "user not found" text and the user
            // is 15 characters long.
            return base.Confirmar().ContinueWith(task =>
            {
                if (Aviso?.Contains("Usuário não localizado!") ?? false)
                {
                    if (Usuario?.Length == 15)
                    {
                        Usuario = null;
                        Senha = null;
                        ControlarFoco();
                    }
                }
            });

        }
    }
}
