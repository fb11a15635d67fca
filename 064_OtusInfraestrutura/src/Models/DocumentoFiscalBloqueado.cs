/*
 * Document state that carries an operator message and is built through Criar followed by
 * ComMensagem.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Infraestrutura.Models
{
    public class DocumentoFiscalBloqueado : IEstadoDocumentoFiscal
    {
        protected DocumentoFiscalBloqueado()
        {            
        }

        protected DocumentoFiscalBloqueado(string mensagem)
        {
            MensagemOperador = mensagem;
        }

        #region Builder

        public static DocumentoFiscalBloqueado Criar()
        {
            return new DocumentoFiscalBloqueado();
        }

        /// <summary>
        /// Stores the message on this instance and also returns a new instance with the same
        /// message, so both the old reference and the returned one carry it.
        /// </summary>
        public DocumentoFiscalBloqueado ComMensagem(string mensagem)
        {
            MensagemOperador = mensagem;
            return new DocumentoFiscalBloqueado(MensagemOperador);
        }

        #endregion

        public IEnumerable<string> Atalhos { get; }
        public string MensagemOperador { get; protected set; }
    }
}
