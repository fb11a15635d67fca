/*
 * Backs a dialog that shows a message with an e-mail whose attachments the user can add and
 * remove. The Com methods fill a blank instance from Criar, and Build copies those settings into a
 * new instance made by the full constructor. That constructor is also where the two attachment
 * commands are created, and both act on the Email property, so Email has to be set before either
 * command runs.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Icones;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class InformacaoEnviarEmailDataContext : DialogoDataContext
    {
        /// <summary>
        /// Builder holder only: no commands are created here, so CarregarAnexoCommand and
        /// RemoverAnexoCommand stay null on an instance from Criar.
        /// </summary>
        protected InformacaoEnviarEmailDataContext()
        {
        }

        /// <param name="mensagem">Mensagema a ser exibida no diálogo.</param>
        /// <param name="func">Retorna uma operação asíncrona, especialmente utilizada em operações que requerem I/O.</param>
        /// <param name="icone">Ícone que será utilizado junto da mensagem exibida no diálogo</param>
        /// <param name="senha">Marca se o campo será uma senha</param>
        /// <param name="numerico">Marca se o campo será numérico</param>
        /// <param name="preechimentoObrigatorio">Marca se o preenchimento do campo é obrigatório</param>
        /// <param name="email">E-mail a ser enviado pelo diálogo.</param> 
        protected InformacaoEnviarEmailDataContext(string mensagem, Email email, Func<IDialogo, Task<bool>> func, IIcone icone, bool senha, bool numerico, bool preechimentoObrigatorio)
            : base(mensagem, false, System.Windows.HorizontalAlignment.Center, true)
        {
            Func = func;
            Icone = icone;
            Senha = senha;
            Numerico = numerico;
            PreechimentoObrigatorio = preechimentoObrigatorio;
            Email = email;
            // Both commands are bound to this instance's methods, so they act on whatever Email
            // holds when they run.
            CarregarAnexoCommand = new DelegateCommand(CarregarAnexo);
            RemoverAnexoCommand = new DelegateCommand<object>(RemoverItemLista);
        }

        protected void RemoverItemLista(object obj)
        {
            // The parameter is cast with as, so an object that is not an AnexoEmail reaches
            // Remover as null; a null Email makes this call throw NullReferenceException.
            Email.Anexos.Remover(obj as AnexoEmail);
        }

        private void CarregarAnexo()
        {
            // Standard Windows Forms file picker with no file preselected.
            var dialog = new OpenFileDialog
                            {
                                FileName =  "",
                                Title = "Selecione um anexo"
                            };
            // Cancelling or closing the picker gives a result other than OK, and the e-mail is
            // left unchanged.
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            // FileName is the full path and SafeFileName only the name with extension, so for a
            // picked nota.pdf the second argument is just nota.pdf.
            var anexo = new AnexoEmail(dialog.FileName, dialog.SafeFileName);
            Email.AdicionarAnexo(anexo);

        }

        /// <summary>
        /// Opens the picker and adds the chosen file to Email.
        /// </summary>
        public ICommand CarregarAnexoCommand { get; set; }

        public ICommand RemoverAnexoCommand { get; set; }


        public override string Titulo
        {
            get { return "Informação"; }
        }

        public string InformacaoCampo
        {
            get { return GetProperty(() => InformacaoCampo); }
            set { SetProperty(() => InformacaoCampo, value); }
        }

        /// <summary>
        /// Numerico, Senha and PreechimentoObrigatorio are flags kept for binding; within this
        /// class only Build reads them.
        /// </summary>
        public bool Numerico
        {
            get { return GetProperty(() => Numerico); }
            set { SetProperty(() => Numerico, value); }
        }


        public bool Senha
        {
            get { return GetProperty(() => Senha); }
            set { SetProperty(() => Senha, value); }
        }

        public bool PreechimentoObrigatorio
        {
            get { return GetProperty(() => PreechimentoObrigatorio); }
            set { SetProperty(() => PreechimentoObrigatorio, value); }
        }

        public string InformacaoCarregarNoCampo
        {
            get { return GetProperty(() => InformacaoCarregarNoCampo); }
            set { SetProperty(() => InformacaoCarregarNoCampo, value); }
        }

        /// <summary>
        /// The attachment commands act on the object held here, so replacing it through ComEmail or
        /// the setter redirects later commands.
        /// </summary>
        public Email Email
        {
            get { return GetProperty(() => Email); }
            set { SetProperty(() => Email, value); }
        }
        #region Diálogo simples Build


        /// <summary>
        /// Retorna uma instância de InformacaoEnviarEmailDataContext.
        /// </summary>
        public static InformacaoEnviarEmailDataContext Criar()
        {
            // Returns the blank holder that the Com methods fill in before Build.
            return new InformacaoEnviarEmailDataContext();
        }

        /// <param name="func">
        /// Retorna uma operação asíncrona, especialmente utilizada em operações que requerem I/O.
        /// </param>
        public InformacaoEnviarEmailDataContext ComFunc(Func<IDialogo, Task<bool>> func)
        {
            Func = func;
            return this;
        }

        /// <param name="icone">
        /// Retorna ou altera um icone que será utilizado neste diálogo.
        /// </param>
        public InformacaoEnviarEmailDataContext ComIcone(IIcone icone)
        {
            // A null icone falls back to a new Icones.Informacao, so passing null still yields an
            // icon.
            Icone = icone ?? new Icones.Informacao();
            return this;
        }

        public InformacaoEnviarEmailDataContext ComSenha(bool senha)
        {
            Senha = senha;
            return this;
        }

        public InformacaoEnviarEmailDataContext ComNumerico(bool numerico)
        {
            Numerico = numerico;
            return this;
        }

        public InformacaoEnviarEmailDataContext ComPreechimentoObrigatorio(bool preechimentoObrigatorio)
        {
            PreechimentoObrigatorio = preechimentoObrigatorio;
            return this;
        }

        public InformacaoEnviarEmailDataContext ComInformacaoCarregarNoCampo(string informacaoCarregarNoCampo)
        {
            InformacaoCarregarNoCampo = informacaoCarregarNoCampo;
            return this;
        }

        public InformacaoEnviarEmailDataContext ComEmail(Email email)
        {
            Email = email;
            return this;
        }
        /// <summary>
        /// Constrói a instância deste diálogo simples.
        /// </summary>
        public InformacaoEnviarEmailDataContext Build()
        {
            // Passes Mensagem, Email, Func, Icone and the three field flags to the full
            // constructor, which also gives the new instance its own attachment commands.
            return new InformacaoEnviarEmailDataContext(Mensagem, Email, Func, Icone, Senha, Numerico, PreechimentoObrigatorio);
        }
        #endregion
    }
}
