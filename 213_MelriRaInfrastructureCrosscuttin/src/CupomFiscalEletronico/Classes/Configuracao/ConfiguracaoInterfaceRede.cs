/*
 * Describes network interface settings as an object that XmlSerializer writes as a config element
 * with short element names. Enum-typed settings are hidden from the serializer. String shadow
 * properties carry them instead, converting through RetornarDescricao and
 * RetornarValorPelaDescription, so the XML holds description text rather than enum member names.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.Configuracao
{
    [Serializable]
    [XmlRoot(ElementName = "config")]
    public class ConfiguracaoInterfaceRede
    {

        #region Campos de Configurações de Rede

        /// <summary>
        /// Excluded from XML; stringTipoInterfaceRede carries it. When never set it holds 0, and
        /// that value is still written through the shadow property.
        /// </summary>
        [XmlIgnore]
        public InterfaceRedeSat TipoInterfaceRede { get; set; }

        [XmlElement(ElementName = "tipoInter")]
        public string stringTipoInterfaceRede
        {
            get { return TipoInterfaceRede.RetornarDescricao(); }
            // On deserialization this setter fills TipoInterfaceRede; how an unmatched description
            // is handled depends on RetornarValorPelaDescription.
            set { TipoInterfaceRede = value.RetornarValorPelaDescription<InterfaceRedeSat>(); }
        }

        /// <summary>
        /// XmlSerializer leaves null strings like this one out of the XML rather than writing empty
        /// elements.
        /// </summary>
        [XmlElement(ElementName = "SSID")]
        public string NomeRede { get; set; }

        [XmlIgnore]
        public SegurancaRedeSat SegurancaRede { get; set; }

        [XmlElement(ElementName = "seg")]
        public string stringSegurancaRede {
            get { return SegurancaRede.RetornarDescricao(); }
            set { SegurancaRede = value.RetornarValorPelaDescription<SegurancaRedeSat>(); }
        }

        [XmlElement(ElementName = "codigo")]
        public string CodigoRede { get; set; }

        [XmlIgnore]
        public RedeLanSat TipoRedeLan { get; set; }
        
        [XmlElement(ElementName = "tipoLan")]
        public string stringTipoRedeLan {
            get { return TipoRedeLan.RetornarDescricao(); }
            set { TipoRedeLan = value.RetornarValorPelaDescription<RedeLanSat>(); }
        }

        [XmlElement(ElementName = "lanIP")]
        public string EnderecoIp { get; set; }

        [XmlElement(ElementName = "lanMask")]
        public string MascaraSubRede { get; set; }

        [XmlElement(ElementName = "lanGW")]
        public string GatewayPadrao { get; set; }

        [XmlElement(ElementName = "lanDNS1")]
        public string DnsPreferencial { get; set; }
        
        [XmlElement(ElementName = "lanDNS2")]
        public string DnsAlternativo { get; set; }

        [XmlElement(ElementName = "usuario")]
        public string UsuarioRede { get; set; }

        [XmlElement(ElementName = "senha")]
        public string SenhaRede { get; set; }

        /// <summary>
        /// An int, so it is always written, as 0 when not set.
        /// </summary>
        [XmlElement(ElementName = "proxy")]
        public int TipoProxy { get; set; }

        [XmlElement(ElementName = "proxy_ip")]
        public string ProxyIp { get; set; }

        [XmlElement(ElementName = "proxy_porta")]
        public string ProxyPorta { get; set; }

        [XmlElement(ElementName = "proxy_user")]
        public string ProxyUsuario { get; set; }

        [XmlElement(ElementName = "proxy_senha")]
        public string ProxySenha { get; set; }

        #endregion
    }
}
