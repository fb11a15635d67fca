/*
 * Backs an information dialog with a fixed title and a message, filled in by a fluent builder.
 * Criar returns an empty holder, ComMensagem writes the text onto it and returns it for chaining,
 * and Build creates the dialog actually used through the message constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class InformacaoDialogoImprimirEnviarEmailDataContext : DialogoDataContext
    {
        /// <summary>
        /// Used by Criar; nothing is passed to the base class here, so the holder keeps its
        /// defaults.
        /// </summary>
        protected InformacaoDialogoImprimirEnviarEmailDataContext()
        {
        }

        /// <param name="mensagem">Mensagema a ser exibida no diálogo.</param>
        protected InformacaoDialogoImprimirEnviarEmailDataContext(string mensagem)
            : base(mensagem, true, HorizontalAlignment.Center, true)
        {
        }


        public override string Titulo
        {
            get { return "Informação"; }
        }


        #region Diálogo simples Build

        /// <summary>
        /// Retorna uma instância de InformacaoDialogoImprimirEnviarEmailDataContext.
        /// </summary>
        public static InformacaoDialogoImprimirEnviarEmailDataContext Criar()
        {
            return new InformacaoDialogoImprimirEnviarEmailDataContext();
        }

        /// <summary>
        /// Retorna uma instância de InformacaoDialogoImprimirEnviarEmailDataContext.
        /// </summary>
        public InformacaoDialogoImprimirEnviarEmailDataContext ComMensagem(string mensagem)
        {
            Mensagem = mensagem;
            return this;
        }

        /// <summary>
        /// Constrói a instância deste diálogo simples.
        /// </summary>
        public virtual InformacaoDialogoImprimirEnviarEmailDataContext Build()
        {
            // Only Mensagem is carried over; the alignment and flags come from the message
            // constructor's fixed base call.
            return new InformacaoDialogoImprimirEnviarEmailDataContext(Mensagem);
        }
        #endregion
    }
}
