/*
 * Describes one billing instalment: its number, due date and amount. Empty values are left out of
 * the XML.
 */
using System;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal.Cobrancas
{
    public class Dup 
    {
        [XmlElement(ElementName = "nDup")]
        public string nDup { get; set; }

        [XmlIgnore]
        public System.DateTime dVenc { get; set; }

        [XmlElement(ElementName = "dVenc")]
        public string stringdVenc
        {
            // DateTime.MinValue, the default, means no due date and drops dVenc. Any other value
            // is written as the date part only, in yyyy-MM-dd form.
            get { return dVenc != DateTime.MinValue ? $"{dVenc:yyyy-MM-dd}" : null; }
            set { dVenc = FormatoDataHora.FormatarData(value, '-'); }
        }

        [XmlIgnore]
        public decimal vDup { get; set; }

        [XmlElement(ElementName = "vDup")]
        public string stringvDup
        {
            // A zero or negative amount returns null, so vDup is omitted.
            get { return vDup > 0 ? vDup.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vDup = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
    }
}
