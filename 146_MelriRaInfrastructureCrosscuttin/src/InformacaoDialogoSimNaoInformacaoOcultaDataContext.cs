using DevExpress.Mvvm;
using System.Windows;
using System.Windows.Input;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Yes/no dialog with extra text that stays hidden until ExpandirCommand expands it.
    /// </summary>
    public class InformacaoDialogoSimNaoInformacaoOcultaDataContext : DialogoDataContext
    {
        protected InformacaoDialogoSimNaoInformacaoOcultaDataContext()
        {
        }

        /// <param name="mensagem">Mensagema a ser exibida no diálogo.</param>
        /// <param name="informacaoOculta">Informação que será ocultada neste diálogo.</param>
        protected InformacaoDialogoSimNaoInformacaoOcultaDataContext(string informacaoOculta, string mensagem)
            : base(mensagem, true, HorizontalAlignment.Center, true)
        {
            // ExpandirCommand is created only in this constructor, so an instance from Criar has a
            // null command.
            InformacaoOculta = informacaoOculta;
            // Inicializar Comandos
            ExpandirCommand = new DelegateCommand(Expandir);
        }

        private void Expandir()
        {
            // This toggles, so the same command both expands and collapses the hidden text.
            Expandido = !Expandido;
        }

        /// <summary>
        /// Retorna ou altera se a informação oculta do diálogo está expandida.
        /// </summary>
        public bool Expandido
        {
            get { return GetProperty(() => Expandido); }
            set { SetProperty(() => Expandido, value); }
        }

        /// <summary>
        /// Retorna ou altera uma informação no diálogo que será ocultada.
        /// </summary>
        public string InformacaoOculta
        { 
            get;
            // The setter is protected, so outside code sets the hidden text only through
            // ComInformacaoOculta before Build.
            protected set; }

        public override string Titulo
        {
            get { return "Informação"; }
        }


        #region Diálogo simples Build

        /// <summary>
        /// Retorna uma instância de InformacaoDialogoSimNaoInformacaoOcultaDataContext.
        /// </summary>
        public static InformacaoDialogoSimNaoInformacaoOcultaDataContext Criar()
        {
            return new InformacaoDialogoSimNaoInformacaoOcultaDataContext();
        }

        /// <summary>
        /// Retorna uma instância de InformacaoDialogoSimNaoInformacaoOcultaDataContext.
        /// </summary>
        public InformacaoDialogoSimNaoInformacaoOcultaDataContext ComInformacaoOculta(string informacaoOculta)
        {
            InformacaoOculta = informacaoOculta;
            return this;
        }

        /// <summary>
        /// Retorna uma instância de InformacaoDialogoSimNaoInformacaoOcultaDataContext.
        /// </summary>
        public InformacaoDialogoSimNaoInformacaoOcultaDataContext ComMensagem(string mensagem)
        {
            Mensagem = mensagem;
            return this;
        }

        /// <summary>
        /// Constrói a instância deste diálogo simples.
        /// </summary>
        public virtual InformacaoDialogoSimNaoInformacaoOcultaDataContext Build()
        {
            // The hidden text comes first and the message second, the reverse of the usual order.
            // Both are strings, so swapping them compiles and shows the details as the main
            // message.
            return new InformacaoDialogoSimNaoInformacaoOcultaDataContext(InformacaoOculta, Mensagem);
        }
        #endregion

        /// <summary>
        /// Comando para expandir
        /// </summary>
        public ICommand ExpandirCommand { get; set; }
    }
}
