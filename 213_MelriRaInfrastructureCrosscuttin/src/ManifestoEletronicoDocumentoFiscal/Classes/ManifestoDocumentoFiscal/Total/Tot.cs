/*
 * Holds manifest totals: counts of CTe, NFe and MDFe, the cargo value, a unit code and the cargo
 * quantity. The two decimals are kept out of the XML and exposed as invariant-culture strings with
 * a fixed number of decimals. Criar gives an empty instance, and each Com* call sets the receiver
 * and returns a copy made by Build.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Total
{
    public class Tot
    {
        private Tot(int qcte, int qnfe, int qmdfe, decimal vcarga, string cunid, decimal qcarga)
        {
            qCTe = qcte;
            qNFe = qnfe;
            qMDFe = qmdfe;
            vCarga = vcarga;
            cUnid = cunid;
            qCarga = qcarga;
        }

        protected Tot Build()
        {
            return new Tot(qCTe, qNFe, qMDFe, vCarga, cUnid, qCarga);
        }

        /// <summary>
        /// The three counts are ints, so each one is always written, as 0 when it was never set.
        /// </summary>
        [XmlElement(ElementName = "qCTe")]
        public int qCTe { get; set; }
        [XmlElement(ElementName = "qNFe")]
        public int qNFe { get; set; }
        [XmlElement(ElementName = "qMDFe")]
        public int qMDFe { get; set; }
        [XmlIgnore]
        public decimal vCarga { get; set; }
        [XmlElement(ElementName = "vCarga")]
        public string stringvCarga
        {
            // Always two decimals with a dot whatever the thread culture, for example 1234.5
            // becomes 1234.50.
            get { return vCarga.ToString("F2", CultureInfo.InvariantCulture); }
            // AllowDecimalPoint alone rejects a sign, thousands separators and surrounding
            // whitespace, so -1.00 or 1,234.50 throws FormatException.
            set { vCarga = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
        [XmlElement(ElementName = "cUnid")]
        public string cUnid { get; set; }
        [XmlIgnore]
        public decimal qCarga { get; set; }
        [XmlElement(ElementName = "qCarga")]
        public string stringqCarga
        {
            // Four decimals, for example 2.5 becomes 2.5000. Parsing follows the same rules as
            // vCarga.
            get { return qCarga.ToString("F4", CultureInfo.InvariantCulture); }
            set { qCarga = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        private Tot()
        {
        }

        public static Tot Criar()
        {
            return new Tot();
        }

        public Tot ComqCTe(int qcte)
        {
            qCTe = qcte;
            return Build();
        }

        public Tot ComqNFe(int qnfe)
        {
            qNFe = qnfe;
            return Build();
        }

        public Tot ComqMDFe(int qmdfe)
        {
            qMDFe = qmdfe;
            return Build();
        }

        public Tot ComvCarga(decimal vcarga)
        {
            vCarga = vcarga;
            return Build();
        }

        public Tot ComcUnid(string cunid)
        {
            cUnid = HelperString.LimparEspacos(cunid);
            return Build();
        }

        public Tot ComqCarga(decimal qcarga)
        {
            qCarga = qcarga;
            return Build();
        }
    }
}
