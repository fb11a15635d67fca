/*
 * Request body for the service status query. The default constructor fixes Versao at 4 and xServ
 * at "STATUS". The TipoAmbiente overload runs it first and then stores the enum's integer value in
 * tpAmb; without that overload tpAmb stays 0.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    [Serializable]
    [XmlRoot(ElementName = "consStatServCte", Namespace = "http://www.portalfiscal.inf.br/cte")]
    public class ConsStatServCte : AtributoVersao
    {
        public ConsStatServCte()
        {
	        Versao = 4;
            xServ = "STATUS";
        }

        public ConsStatServCte(TipoAmbiente tipo)
            : this()
        {
            tpAmb = (int)tipo;
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "xServ")]
        public string xServ { get; set; }
    }
}
