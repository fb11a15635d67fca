/*
 * Root retInutNFe response at version 4.00; its infInut element maps to InfRetInut, not to the
 * request's InfInut. The constructor pre-creates that child, so InfInut is not null unless a
 * caller sets it to null.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Inutilizacao
{
    [Serializable]
    [XmlRoot(ElementName = "retInutNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class RetInutNFe
    {
        public RetInutNFe()
        {
            Versao = 4.00;
            InfInut = new InfRetInut();
        }

        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get { return Versao.ToString("F2", CultureInfo.InvariantCulture); }
            set { Versao = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "infInut")]
        public InfRetInut InfInut { get; set; }
    }
}
