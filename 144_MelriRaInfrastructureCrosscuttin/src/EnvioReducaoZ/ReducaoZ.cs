/*
 * Builds the root ReducaoZ document for EnvioFisco: it wraps a MensagemReducaoZ and an XML digital
 * signature, and supplies the file name, folders and messages the base class uses. The constructor
 * sets the inherited Versao and a fresh message tree.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ
{
	[Serializable]
	[XmlRoot(ElementName = "ReducaoZ")]
	public class ReducaoZ : EnvioFisco<ReducaoZ>
	{
		public ReducaoZ()
		{
			Versao = 1.0;
			Mensagem = new MensagemReducaoZ();
		}

		public MensagemReducaoZ Mensagem { get; set; }

		[XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
		public signature Signature { get; set; }

        /// <summary>
        /// With CRZ 12 and NumeroFabricacao ABC, the name is RZ_12_, then DataReferencia as
        /// yyyyMMddHHmm plus an underscore, then ABC_ReducaoZ.xml. CRZ is not padded here, and a
        /// null link leaves its segment empty.
        /// </summary>
        [XmlIgnore]
        public override string Arquivo => $"RZ_{this.Mensagem?.Ecf?.DadoReducaoZ?.CRZ}_{this.Mensagem?.Ecf?.DadoReducaoZ?.DataReferencia.ToString("yyyyMMddHHmm_")}{this.Mensagem?.Ecf?.NumeroFabricacao}_ReducaoZ.xml";

        [XmlIgnore]
        public override string Diretorio => "XmlPafEcfReducaoZ";

        [XmlIgnore]
        public override string DiretorioBackup => "XmlPafEcfReducaoZBackup";

		[XmlIgnore]
		public override string DiretorioRecibo => string.Empty;

		[XmlIgnore]
		public override string DiretorioReciboBackup => string.Empty;

		[XmlIgnore]
		public override string MensagemTransmissao => "DA REDUÇÃO Z DO PAF-ECF";

        [XmlIgnore]
        public override string MensagemComando => "REDUÇÃO Z";

        /// <summary>
        /// Blank input keeps the current Signature; otherwise it is replaced by the deserialized
        /// value.
        /// </summary>
        public override void SetarSignature(string signatureXml)
		{
			if (string.IsNullOrWhiteSpace(signatureXml))
				return;

			Signature = (signature)HelperXml.StringXmlToObject(signatureXml, typeof(signature));
		}

		public override string ToText()
		{
			return this.GerarArquivo();
		}

		public override void SetarNumeroCredenciamento(long numeroCredenciamento)
		{
			// Zero or negative numbers leave the existing value in place.
			if (numeroCredenciamento > 0)
				this.Mensagem.PafEcf.NumeroCredenciamento = numeroCredenciamento;
		}
	}
}
