/*
 * Holds an adjustment's competence period and its IBS and CBS amounts for XML serialization. Each
 * typed value is ignored by the serializer and exposed instead through a string twin that formats
 * on write and parses on read.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    public class gAjusteCompet
    {
        /// <summary>
        /// Competência da apuração do ajuste - Ano e mês de ocorrência do fato gerador do IBS.
        /// </summary>
        [XmlIgnoreAttribute]
        public DateTime competApur { get; set; }
        [XmlElementAttribute(ElementName = "competApur")]
        public string stringcompetApur
        {
            // DateTime.MinValue, the default when nothing was assigned, yields null, so the
            // serializer omits competApur. Any other value keeps only year and month as yyyy-MM,
            // so day and time are lost on a round trip.
            get { return competApur == DateTime.MinValue ? null : String.Format("{0:yyyy-MM}", competApur); }
            set { competApur = FormatoDataHora.FormatarData(value, '-'); }
        }

        /// <summary>
        /// Valor do IBS
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vIBS { get; set; }
        [XmlElementAttribute(ElementName = "vIBS")]
        public string stringvIBS
        {
            get { return vIBS.ToString("F2", CultureInfo.InvariantCulture); }
            // Decimal.Parse with only AllowDecimalPoint accepts digits and one point; a sign,
            // whitespace or group separator throws FormatException.
            set { vIBS = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor do CBS       
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vCBS { get; set; }
        [XmlElementAttribute(ElementName = "vCBS")]
        public string stringvCBS
        {
            get { return vCBS.ToString("F2", CultureInfo.InvariantCulture); }
            set { vCBS = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
