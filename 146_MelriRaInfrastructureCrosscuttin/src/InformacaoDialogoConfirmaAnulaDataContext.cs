/*
 * Backs an information dialog with a message, a content alignment and a button caption. Criar
 * returns a bare instance from the parameterless constructor, and the Com methods fill it in.
 * ComMensagem sets the message on the same object and returns it. The alignment and caption
 * setters end by calling Build, which copies the current message, alignment and caption into a new
 * instance.
 */
using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class InformacaoDialogoConfirmaAnulaDataContext : DialogoDataContext
    {
        protected InformacaoDialogoConfirmaAnulaDataContext() { }
        protected InformacaoDialogoConfirmaAnulaDataContext(
            string mensagem,
            HorizontalAlignment horizontalContentAlignment,
            string descricaoBotao)
            : base(mensagem, true, horizontalContentAlignment, true)
        {
            DescricaoBotao = descricaoBotao;
        }

        public override string Titulo { get { return "Informação"; } }

        public string DescricaoBotao
        {
            get { return GetProperty(() => DescricaoBotao); }
            set { SetProperty(() => DescricaoBotao, value); }
        }

        public static InformacaoDialogoConfirmaAnulaDataContext Criar()
        {
            return new InformacaoDialogoConfirmaAnulaDataContext();
        }
        public InformacaoDialogoConfirmaAnulaDataContext ComMensagem(string mensagem)
        {
            Mensagem = mensagem;
            return this;
        }
        /// <summary>
        /// The result is a different object from the receiver, so the chain must continue on the
        /// returned value; a later ComMensagem then changes only that new instance.
        /// </summary>
        public InformacaoDialogoConfirmaAnulaDataContext ComHorizontalContentAlignment(HorizontalAlignment horizontalContentAlignment)
        {
            HorizontalContentAlignment = horizontalContentAlignment;
            return Build();
        }
        public InformacaoDialogoConfirmaAnulaDataContext ComDescricaoBotao(string descricaoBotao)
        {
            DescricaoBotao = descricaoBotao;
            return Build();
        }

        public virtual InformacaoDialogoConfirmaAnulaDataContext Build()
        {
            return new InformacaoDialogoConfirmaAnulaDataContext(Mensagem, HorizontalContentAlignment, DescricaoBotao);
        }
    }
}
