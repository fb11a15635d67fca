/*
 * Root of an SNGPC message, serialized as mensagemSNGPC in the urn:sngpc-schema namespace with a
 * cabecalho and a corpo.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    [XmlRoot(Namespace = "urn:sngpc-schema", ElementName = "mensagemSNGPC")]
    public class MensagemSNGPC
    {
        public MensagemSNGPC()
        {
        }

        /// <summary>
        /// Leaves an empty body ready, so entries can be added through Corpo at once. The
        /// parameterless constructor leaves both parts null.
        /// </summary>
        public MensagemSNGPC(string cnpjEmissor, string cpfTransmissor, DateTime dataInicio, DateTime dataFim)
        {//Gera o cabelhaço ao inicializar a classe
            Cabecalho = new Cabecalho(cnpjEmissor, cpfTransmissor, dataInicio, dataFim);
            Corpo = new Corpo();
        }

        [XmlElement(ElementName = "cabecalho")]
        public Cabecalho Cabecalho { get; set; }
        [XmlElement(ElementName = "corpo")]
        public Corpo Corpo { get; set; }
    }
}
