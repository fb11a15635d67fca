using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias
{
    /// <summary>
    /// Each Estoque element sits directly under the root, with no wrapping list element.
    /// </summary>
    public class RespostaEstoques
    {
        /// <summary>
        /// Quantidade de pendências 
        /// </summary>
        public int QuantidadePendencias { get; set; }

        /// <summary>
        /// Lista de respostas de estoque
        /// </summary>
        [XmlElement("Estoque")]
        public List<Estoque> RespostasEstoque { get; set; }

        /// <summary>
        /// Empty until deserialization adds entries, so a reply without Estoque elements leaves it
        /// empty, not null.
        /// </summary>
        public RespostaEstoques()
        {
            RespostasEstoque = new List<Estoque>();
        }
    }
}
