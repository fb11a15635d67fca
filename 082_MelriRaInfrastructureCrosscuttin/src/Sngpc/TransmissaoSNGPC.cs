/*
 * Root transmissaoSNGPC element whose only child is the cabecalho mapped by CabecalhoTransmissao.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    [XmlRoot(ElementName = "transmissaoSNGPC")]
    public class TransmissaoSNGPC
    {
        [XmlElement(ElementName = "cabecalho")]
        public CabecalhoTransmissao Cabecalho { get; set; }
    }
}
