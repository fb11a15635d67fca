/*
 * Holds the list of Arquivo items for the Arquivos section of a file-listing reply.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias
{
    public class RespostaArquivos
    {
        #region Constructors

        /// <summary>
        /// Starts the list empty so callers can add items or iterate without a null check.
        /// </summary>
        public RespostaArquivos()
        {
            RespostasArquivo = new List<Arquivo>();
        }
        #endregion

        #region Properties

        /// <summary>
        /// No wrapper element is used: XmlSerializer writes each item as a repeated Arquivo element
        /// directly under the parent.
        /// </summary>
        [XmlElement("Arquivo")]
        public List<Arquivo> RespostasArquivo { get; set; }
        #endregion
    }
}
