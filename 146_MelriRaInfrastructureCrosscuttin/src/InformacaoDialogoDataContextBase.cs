using System;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Base for dialogs that pair a message with one titled text field. The title is fixed, and the
    /// user's entry is held in InformacaoCampo.
    /// </summary>
    public abstract class InformacaoDialogoDataContextBase : DialogoDataContext
    {
        /// <summary>
        /// Used by the static Criar factories of subclasses. Func, Icone and TituloCampo stay unset
        /// until the Com methods fill them before Build.
        /// </summary>
        protected InformacaoDialogoDataContextBase()
        {
        }

        /// <param name="mensagem">Mensagema a ser exibida no diálogo.</param>
        /// <param name="tituloCampo">Título do campo de texto.</param>
        /// <param name="func">Retorna uma operação asíncrona, especialmente utilizada em operações que requerem I/O.</param>
        /// <param name="icone">Ícone que será utilizado junto da mensagem exibida no diálogo</param>
        protected InformacaoDialogoDataContextBase(string mensagem, string tituloCampo, Func<IDialogo, Task<bool>> func, IIcone icone)
            : base(mensagem, false, HorizontalAlignment.Center, true)
        {
            Func = func;
            Icone = icone;
            TituloCampo = tituloCampo;
        }

        public override string Titulo
        {
            get { return "Informação"; }
        }

        public string TituloCampo
        {
            get { return GetProperty(() => TituloCampo); }
            set { SetProperty(() => TituloCampo, value); }
        }

        public bool FocoNaInformacaoCampo
        {
            get { return GetProperty(() => FocoNaInformacaoCampo); }
            set { SetProperty(() => FocoNaInformacaoCampo, value); }
        }

        public string InformacaoCampo
        {
            get { return GetProperty(() => InformacaoCampo); }
            set { SetProperty(() => InformacaoCampo, value); }
        }

        public override void ControlarFoco()
        {
            // This toggles instead of setting true, so every call changes the value. A binding
            // that reacts to change notifications then fires again, even when focus was already
            // requested.
            FocoNaInformacaoCampo = !FocoNaInformacaoCampo;
        }
    }
}
