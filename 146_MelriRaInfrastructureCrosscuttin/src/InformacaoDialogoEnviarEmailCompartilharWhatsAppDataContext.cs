/*
 * Holds the state for an information dialog with a fixed title and a message, set up through a
 * small fluent builder. Criar makes a blank holder, ComMensagem stores the text on that holder,
 * and Build returns a separate new instance made by the message constructor, so the holder only
 * carries the message.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class InformacaoDialogoEnviarEmailCompartilharWhatsAppDataContext : DialogoDataContext
    {
        /// <summary>
        /// Leaves every property at its default, so Criar can hand out an empty holder for the
        /// builder calls.
        /// </summary>
        protected InformacaoDialogoEnviarEmailCompartilharWhatsAppDataContext()
        {
        }

        /// <param name="mensagem">Mensagema a ser exibida no diálogo.</param>
        protected InformacaoDialogoEnviarEmailCompartilharWhatsAppDataContext(string mensagem)
            : base(mensagem, true, HorizontalAlignment.Center, true)
        {
        }


        public override string Titulo
        {
            get { return "Informação"; }
        }


        #region Diálogo simples Build

        /// <summary>
        /// Retorna uma instância de InformacaoDialogoEnviarEmailCompartilharWhatsAppDataContext.
        /// </summary>
        public static InformacaoDialogoEnviarEmailCompartilharWhatsAppDataContext Criar()
        {
            return new InformacaoDialogoEnviarEmailCompartilharWhatsAppDataContext();
        }

        /// <summary>
        /// Retorna uma instância de InformacaoDialogoEnviarEmailCompartilharWhatsAppDataContext.
        /// </summary>
        public InformacaoDialogoEnviarEmailCompartilharWhatsAppDataContext ComMensagem(string mensagem)
        {
            // Changes the holder itself, so calls can be chained before Build.
            Mensagem = mensagem;
            return this;
        }

        /// <summary>
        /// Constrói a instância deste diálogo simples.
        /// </summary>
        public virtual InformacaoDialogoEnviarEmailCompartilharWhatsAppDataContext Build()
        {
            // Copies only Mensagem into the new instance; the rest comes from the fixed values the
            // message constructor passes to DialogoDataContext.
            return new InformacaoDialogoEnviarEmailCompartilharWhatsAppDataContext(Mensagem);
        }
        #endregion
    }
}
