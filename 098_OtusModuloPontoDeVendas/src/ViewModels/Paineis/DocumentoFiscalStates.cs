using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// States va implementando as outras classes filhas
    /// Temos os states do tipo: Aberto e Fechado (DocFiscal EmAberto, DocFiscal Fechado)
    /// O State do tipo Aberto pode conter diversos atalhos
    /// </summary>
    public abstract class EstadoDocumentoFiscalBase : IEstadoDocumentoFiscal
    {
        /// <summary>
        /// Base state for the operator message bar. With no override, the message is null and there
        /// are no shortcuts.
        /// </summary>
        public virtual string MensagemOperador { get; protected set; }
        public virtual IEnumerable<string> Atalhos { get; protected set; } = Enumerable.Empty<string>();
    }

    #region DocumentoFiscal

    /// <summary>
    /// Doc fiscal fechado, PDV livre
    /// </summary>
    public class DocumentoFiscalFechado : EstadoDocumentoFiscalBase
    {
        /// <summary>
        /// Each state is built only through Criar, and each call returns a new instance.
        /// </summary>
        private DocumentoFiscalFechado()
        {

        }

        /// <summary>
        /// Shortcut texts are display labels only. Key handling is done elsewhere, so changing a
        /// label does not change the key.
        /// </summary>
        public override IEnumerable<string> Atalhos => new List<string>
                                                            {
                                                                "[ PageDown ] Abrir pesquisa manualmente",
                                                            };
        public override string MensagemOperador => "PDV livre";

        /// <summary>
        /// Criar o State DocumentoFiscalFechado 
        /// </summary>
        public static DocumentoFiscalFechado Criar()
        {
            return new DocumentoFiscalFechado();
        }
    }

    /// <summary>
    /// Doc fiscal aberto, podendo acessar todos os atalhos
    /// </summary>
    public class DocumentoFiscalAberto : EstadoDocumentoFiscalBase
    {
      
        private DocumentoFiscalAberto()
        {

        }

        public override IEnumerable<string> Atalhos => new List<string>
                                                            {
                                                                "[ = ] Capturar peso",
                                                                "[ End ] Acionar gaveta",
                                                                "[ Del ] Cancelar item",
                                                                "[ Ctrl + O ] Observações",
                                                                "[ Ctrl + T ] Tabela de preço",
                                                                "[ PageDown ] Abrir pesquisa manualmente",
                                                            };
        public override string MensagemOperador => "Documento fiscal aberto";


        /// <summary>
        /// Criar o State DocumentoFiscalAberto 
        /// </summary>
        public static DocumentoFiscalAberto Criar()
        {
            return new DocumentoFiscalAberto();
        }

    }

    /// <summary>
    /// Doc fiscal carregando, não pode acessar atalhos
    /// </summary>
    public class DocumentoFiscalCarregando : EstadoDocumentoFiscalBase
    {
      
        private DocumentoFiscalCarregando()
        {

        }

        /// <summary>
        /// No Atalhos override, so while loading the operator sees no shortcuts.
        /// </summary>
        public override string MensagemOperador => "Carregando...";

        /// <summary>
        /// Criar o State DocumentoFiscalCarregando 
        /// </summary>
        public static DocumentoFiscalCarregando Criar()
        {
            return new DocumentoFiscalCarregando();
        }

    }
    #endregion

    #region Emissor

    /// <summary>
    /// Estado de erro do Emissor
    /// </summary>
    public class DocumentoFiscalEmissorEmErro : EstadoDocumentoFiscalBase
    {
        private DocumentoFiscalEmissorEmErro(string mensagem)
        {
            MensagemOperador = mensagem;
        }

        public static DocumentoFiscalEmissorEmErro Criar()
        {
            return new DocumentoFiscalEmissorEmErro("Emissor em erro, verifique");
        }

        /// <summary>
        /// Returns a new instance carrying the given message. The instance it is called on keeps
        /// its default message.
        /// </summary>
        public DocumentoFiscalEmissorEmErro ComMensagem(string mensagem)
        {
            return new DocumentoFiscalEmissorEmErro(mensagem);
        }
    }

    /// <summary>
    /// Possiveis Estado de Aviso do Emissor
    /// </summary>
    public class DocumentoFiscalEmissorAviso : EstadoDocumentoFiscalBase
    {
        private DocumentoFiscalEmissorAviso()
        {
        }

        private DocumentoFiscalEmissorAviso(string mensagem)
        {
            MensagemOperador = mensagem;
        }

        public static DocumentoFiscalEmissorAviso Criar()
        {
            return new DocumentoFiscalEmissorAviso();
        }

        /// <summary>
        /// Unlike the error state, this also overwrites the message of the instance it is called on
        /// before returning a new instance with the same text.
        /// </summary>
        public DocumentoFiscalEmissorAviso ComMensagem(string mensagem)
        {
            MensagemOperador = mensagem;
            return new DocumentoFiscalEmissorAviso(MensagemOperador);
        }
    }
    #endregion
}
