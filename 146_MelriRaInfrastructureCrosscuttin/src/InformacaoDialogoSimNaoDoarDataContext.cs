/*
 * Builds an information dialog data context whose title is always "Informação". Criar returns an
 * empty instance, ComMensagem sets the message on it, and Build copies that message into a new
 * instance made through the base constructor.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    using System.Windows;

    public class InformacaoDialogoSimNaoDoarDataContext : DialogoDataContext
    {
        protected InformacaoDialogoSimNaoDoarDataContext()
        {
        }

        protected InformacaoDialogoSimNaoDoarDataContext(string mensagem)
            : base(mensagem, true, HorizontalAlignment.Center, true)
        {
        }

        public override string Titulo => "Informação";

        public static InformacaoDialogoSimNaoDoarDataContext Criar()
        {
            return new InformacaoDialogoSimNaoDoarDataContext();
        }

        public InformacaoDialogoSimNaoDoarDataContext ComMensagem(string mensagem)
        {
            Mensagem = mensagem;
            return this;
        }

        /// <summary>
        /// The returned object is separate from the builder, so later ComMensagem calls don't
        /// change it.
        /// </summary>
        public virtual InformacaoDialogoSimNaoDoarDataContext Build()
        {
            return new InformacaoDialogoSimNaoDoarDataContext(Mensagem);
        }
    }
}
