/*
 * Plain information dialog data context with the fixed title "Informação". Criar gives an empty
 * instance, ComMensagem and ComHorizontalContentAlignment set values on it and return it. Build
 * passes both values to the protected constructor, which adds fixed flag values for
 * DialogoDataContext.
 */
using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class InformacaoDialogoDataContext : DialogoDataContext
    {
        protected InformacaoDialogoDataContext()
        { }

        protected InformacaoDialogoDataContext(string mensagem, HorizontalAlignment horizontalContentAlignment) : base(mensagem, false, horizontalContentAlignment, true)
        { }

        public override string Titulo
        {
            get { return "Informação"; }
        }
        
        public static InformacaoDialogoDataContext Criar()
        {
            return new InformacaoDialogoDataContext();
        }

        public InformacaoDialogoDataContext ComMensagem(string mensagem)
        {
            Mensagem = mensagem;
            return this;
        }

        public InformacaoDialogoDataContext ComHorizontalContentAlignment(HorizontalAlignment horizontalContentAlignment)
        {
            HorizontalContentAlignment = horizontalContentAlignment;
            return this;
        }

        /// <summary>
        /// Virtual so a subclass can return its own built type.
        /// </summary>
        public virtual InformacaoDialogoDataContext Build()
        {
            return new InformacaoDialogoDataContext(Mensagem, HorizontalContentAlignment);
        }
    }
}
