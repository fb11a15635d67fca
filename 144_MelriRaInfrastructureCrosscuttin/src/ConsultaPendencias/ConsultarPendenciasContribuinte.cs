/*
 * Request that asks for a taxpayer's pending items. It holds the message and its XML signature,
 * and serializes itself to text through HelperXml. It also gives the sending base class the method
 * to call and the file name to use.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias
{
    [Serializable]
    [XmlRoot("ConsultarPendenciasContribuinte")]
    public class ConsultarPendenciasContribuinte : EnvioFiscoBase
    {
        public MensagemConsultarPendenciasContribuinte Mensagem { get; set; }

        [XmlElement(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }

        /// <summary>
        /// Valida o xml do parametro informado que deve ser o XML de retorno da assinatura transformar em Objeto
        /// </summary>
        public override void SetarSignature( string xmlSignature )
        {
            // Blank input leaves any existing Signature untouched.
            if ( string.IsNullOrWhiteSpace( xmlSignature ) )
                return;

            Signature = (signature)HelperXml.StringXmlToObject( xmlSignature, typeof( signature ) );
        }
        [XmlIgnore]
        public override string Arquivo => this.Mensagem?.IE + "_ConsultarPendenciasContribuinte.xml";

        /// <summary>
        /// Built again on every read, so set Signature first if the sent text should carry it.
        /// </summary>
        public override object[] ParametrosEnvio => new object[] { ToText() };

        public override string ToText()
        {
            return HelperXml.GerarArquivo(this);
        }

        public override string MetodoEnviar => "ConsultarPendenciasContribuinte";
    }
}
