/*
 * Request that lists the files a taxpayer sent. It reuses the pending-items message type, so it
 * carries the same fields as ConsultarPendenciasContribuinte. It differs in root element, file
 * name suffix and remote method.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias
{
    [Serializable]
    [XmlRoot( "ListarArquivos" )]
    public class ListarArquivos : EnvioFiscoBase
    {
        public MensagemConsultarPendenciasContribuinte Mensagem { get; set; }

        [XmlElement( Namespace = "http://www.w3.org/2000/09/xmldsig#" )]
        public signature Signature { get; set; }

        /// <summary>
        /// Valida o xml do parametro informado que deve ser o XML de retorno da assinatura transformar em Objeto
        /// </summary>
        public override void SetarSignature( string xmlSignature )
        {
            // A blank string is ignored and the previous Signature stays.
            if ( string.IsNullOrWhiteSpace( xmlSignature ) )
                return;

            Signature = (signature)HelperXml.StringXmlToObject( xmlSignature, typeof( signature ) );
        }

        [XmlIgnore]
        public override object[] ParametrosEnvio => new object[] { ToText() };

        public override string ToText()
        {
            return HelperXml.GerarArquivo( this );
        }

        [XmlIgnore]
        public override string Arquivo => this.Mensagem?.IE + "_ListarArquivos.xml";
        public override string MetodoEnviar => "ListarArquivos";
    }
}
