/*
 * XML shape of a cabecalho element with upper-case child names, used as the only child of
 * TransmissaoSNGPC. Every field stays a string, and only the validation message is altered when it
 * is set.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    [XmlRoot(ElementName = "cabecalho")]
    public class CabecalhoTransmissao
    {
        private string _mensagemValidacao;

        [XmlElement(ElementName = "CODIGOHASH")]
        public string CodigoHash { get; set; }
        [XmlElement(ElementName = "DATATRANSMISSAO")]
        public string DataTransmissao { get; set; }
        [XmlElement(ElementName = "DATAVALIDACAO")]
        public string DataValidacao { get; set; }
        [XmlElement(ElementName = "INICIOREFERENCIA")]
        public string InicioReferencia { get; set; }
        [XmlElement(ElementName = "FIMREFERENCIA")]
        public string FimReferencia { get; set; }
        [XmlElement(ElementName = "MENSAGEMVALIDACAO")]
        public string MensagemValidacao
        {
            get
            {
                return _mensagemValidacao;
            }
            set
            {
                // Replaces each [NOVA_LINHA] marker with Environment.NewLine and trims leading
                // whitespace, so "  ok[NOVA_LINHA]next" is stored as "ok", a line break and
                // "next". The value must not be null, because Replace is called on it.
                _mensagemValidacao = value.Replace("[NOVA_LINHA]", Environment.NewLine).TrimStart();
            }
        }
    }
}
