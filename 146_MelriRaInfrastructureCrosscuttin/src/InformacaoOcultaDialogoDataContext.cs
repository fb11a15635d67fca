using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Windows;
using System.Windows.Input;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Adds collapsible hidden text to InformacaoDialogoDataContext.
    /// </summary>
    public class InformacaoOcultaDialogoDataContext : InformacaoDialogoDataContext
    {
        protected InformacaoOcultaDialogoDataContext()
        {
        }

        /// <param name="informacaoOculta">Informação que será ocultada neste diálogo.</param>
        /// <param name="mensagem">Mensagema a ser exibida no diálogo.</param>
        /// <param name="horizontalContentAlignment">Alinhamento Horizontal do contéudo</param>
        protected InformacaoOcultaDialogoDataContext(string informacaoOculta, string mensagem, HorizontalAlignment horizontalContentAlignment)
            : base(mensagem, horizontalContentAlignment)
        {
            // ExpandirCommand is created only here, so an instance from Criar has a null command
            // until Build.
            InformacaoOculta = informacaoOculta;
            // Inicializar Comandos
            ExpandirCommand = new DelegateCommand(Expandir);
        }

        private void Expandir()
        {
            // This toggles, so one command both expands and collapses the hidden text.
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
        public string InformacaoOculta { get; set; }

        #region Diálogo simples Build

        /// <summary>
        /// Retorna uma instância de InformacaoOcultaDialogoDataContext.
        /// </summary>
        public static InformacaoOcultaDialogoDataContext Criar()
        {
            return new InformacaoOcultaDialogoDataContext();
        }

        /// <summary>
        /// Retorna uma instância de InformacaoOcultaDialogoDataContext.
        /// </summary>
        public InformacaoOcultaDialogoDataContext ComInformacaoOculta(string informacao)
        {
            // Stored on the builder and passed to the new instance by Build.
            InformacaoOculta = informacao;
            return this;
        }

        /// <summary>
        /// Constrói a instância deste diálogo simples.
        /// </summary>
        public override InformacaoDialogoDataContext Build()
        {
            // This overrides Build, so a call through a base-typed reference still yields this
            // subclass with its hidden text and command. Because the declared return type is the
            // base, callers that need InformacaoOculta must cast.
            return new InformacaoOcultaDialogoDataContext(InformacaoOculta, Mensagem, HorizontalContentAlignment);
        }
        #endregion

        /// <summary>
        /// Comando para expandir
        /// </summary>
        public ICommand ExpandirCommand { get; set; }
    }
}
