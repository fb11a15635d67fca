/*
 * Document state without a message; the private constructor leaves Criar as the only way to get an
 * instance.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Infraestrutura.Models
{
    public class DocumentoFiscalDesbloqueado : IEstadoDocumentoFiscal
    {
        private DocumentoFiscalDesbloqueado()
        {
        }        

        #region Builder

        public static DocumentoFiscalDesbloqueado Criar()
        {
            return new DocumentoFiscalDesbloqueado();
        }

        #endregion

        public IEnumerable<string> Atalhos { get; }
        public string MensagemOperador { get; }
    }
}
