/*
 * Models the consReciNFe receipt-query request for XML serialization. The constructor defaults the
 * version to 4.0, and the versao attribute is carried as text through stringVersao.
 * ObterNomeDoArquivo derives the request's file name from the receipt number by adding the
 * "-ped-rec.xml" suffix.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal
{
    [Serializable]
    [XmlRoot(ElementName = "consReciNFe", Namespace = "http://www.portalfiscal.inf.br/nfe")]
    public class ConsReciNFe
    {
        public ConsReciNFe()
        {
            // Written as "4.00" by stringVersao. Deserializing runs this constructor first and
            // then replaces the value with the parsed attribute.
            Versao = 4.0;
        }

        public string ObterNomeDoArquivo(long numeroRecibo)
        {
            return $"{HelperString.RemoveCaracteresAlfanumerico(numeroRecibo.ToString(System.Globalization.CultureInfo.InvariantCulture))}-ped-rec.xml";
        }

        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string stringVersao
        {
            get
            {
                // Always two decimals with invariant culture, so 4.0 becomes "4.00" on any machine
                // locale.
                return Versao.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }

            set
            {
                // Only a decimal point is allowed, so a sign, spaces or group separators make the
                // parse throw.
                Versao = double.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint,
                    System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "nRec")]
        public long nRec { get; set; }
    }
}
