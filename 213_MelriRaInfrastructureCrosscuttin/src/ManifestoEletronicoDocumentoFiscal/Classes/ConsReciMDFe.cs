/*
 * Builds the consReciMDFe request, which queries the processing result of a submitted batch by its
 * receipt number, with version preset to 3.00.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes
{
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe", ElementName = "consReciMDFe")]
    public class ConsReciMDFe : AtributoVersao
    {
        public ConsReciMDFe()
        {
            Versao = 3.00;
        }

        /// <summary>
        /// Unlike the sibling requests, this constructor takes the environment as a raw int and
        /// stores it without conversion or range check.
        /// </summary>
        public ConsReciMDFe(int tipoAmbiente, string numeroRecibo) : this()
        {
            tpAmb = tipoAmbiente;
            nRec = numeroRecibo;
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "nRec")]
        public string nRec { get; set; }
    }
}
