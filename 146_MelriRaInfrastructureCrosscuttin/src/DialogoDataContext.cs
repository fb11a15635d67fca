using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Base of every modal dialog's data context. The buttons end the dialog with their answer:
    /// Sim gives Yes, Nao gives No, Cancelar gives Cancel and Confirmar gives OK once Func, when
    /// given, accepts the entry. Until then Resultado is None.
    /// </summary>
    public abstract class DialogoDataContext : BindableBase, IDialogo
    {
        /// <summary>
        /// Used by the Criar builders, whose instance only collects values for Build.
        /// </summary>
        protected DialogoDataContext()
        {
        }

        /// <param name="mensagem">Text shown in the dialog.</param>
        /// <param name="simNao">Whether the dialog offers a negative answer (No or Cancel) beside the positive one.</param>
        /// <param name="horizontalContentAlignment">Alignment of the message.</param>
        /// <param name="permiteFechar">Whether Alt+F4 may close the window.</param>
        protected DialogoDataContext(string mensagem, bool simNao, HorizontalAlignment horizontalContentAlignment, bool permiteFechar)
        {
            Mensagem = mensagem;
            SimNao = simNao;
            HorizontalContentAlignment = horizontalContentAlignment;
            PermiteFechar = permiteFechar;

            ConfirmarCommand = new AsyncCommand(Confirmar);
            SimCommand = new DelegateCommand(Sim);
            NaoCommand = new DelegateCommand(Nao);
            CancelarCommand = new DelegateCommand(Cancelar);
        }

        public abstract string Titulo { get; }

        public string Mensagem
        {
            get { return GetProperty(() => Mensagem); }
            set { SetProperty(() => Mensagem, value); }
        }

        public HorizontalAlignment HorizontalContentAlignment
        {
            get { return GetProperty(() => HorizontalContentAlignment); }
            set { SetProperty(() => HorizontalContentAlignment, value); }
        }

        public IIcone Icone
        {
            get { return GetProperty(() => Icone); }
            set { SetProperty(() => Icone, value); }
        }

        /// <summary>
        /// Message shown when the entry was not accepted, such as the error Func raised.
        /// </summary>
        public string Aviso
        {
            get { return GetProperty(() => Aviso); }
            set { SetProperty(() => Aviso, value); }
        }

        public string VersaoSistema
        {
            get { return GetProperty(() => VersaoSistema); }
            set { SetProperty(() => VersaoSistema, value); }
        }

        /// <summary>
        /// Toggled by ControlarFoco so that the view moves focus to the positive button.
        /// </summary>
        public bool Foco
        {
            get { return GetProperty(() => Foco); }
            set { SetProperty(() => Foco, value); }
        }

        public bool SimNao { get; }

        public bool PermiteFechar { get; }

        /// <summary>
        /// Checks the entry when the user confirms; true accepts it and closes the dialog.
        /// </summary>
        public Func<IDialogo, Task<bool>> Func { get; protected set; }

        public Action Close { get; set; }

        public MessageBoxResult Resultado { get; private set; }

        public ICommand ConfirmarCommand { get; }

        public ICommand SimCommand { get; }

        public ICommand NaoCommand { get; }

        public ICommand CancelarCommand { get; }

        public virtual void ControlarFoco()
        {
            Foco = !Foco;
        }

        /// <summary>
        /// Runs Func and closes with OK when it accepts the entry; a false answer keeps the dialog
        /// open, and an error keeps it open with its message in Aviso.
        /// </summary>
        public virtual async Task Confirmar()
        {
            Aviso = null;
            try
            {
                if (Func != null && !await Func(this))
                    return;
            }
            catch (Exception excecao)
            {
                Aviso = excecao.Message;
                return;
            }

            Fechar(MessageBoxResult.OK);
        }

        public void Sim() => Fechar(MessageBoxResult.Yes);

        public void Nao() => Fechar(MessageBoxResult.No);

        public void Cancelar() => Fechar(MessageBoxResult.Cancel);

        protected void Fechar(MessageBoxResult resultado)
        {
            Resultado = resultado;
            Close?.Invoke();
        }
    }
}
