/*
 * Holds a rate reduction as two percentages, the reduction and the effective rate, set through
 * Criar and two chained setters.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs
{
    using System.Globalization;
    using System.Xml.Serialization;

    public class gRed
    {
        [XmlIgnore]
        public decimal pRedAliq { get; set; }

        [XmlElement(ElementName = "pRedAliq")]
        public string stringpRedAliq
        {
            // Two decimals, as in the other groups: 40 becomes "40.00".
            get => pRedAliq.ToString("F2", CultureInfo.InvariantCulture);
            set => pRedAliq = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore]
        public decimal pAliqEfet { get; set; }

        [XmlElement(ElementName = "pAliqEfet")]
        public string stringpAliqEfet
        {
            // The effective rate keeps four decimals instead of two, so 0.123456 is written as
            // "0.1235" and 17.5 as "17.5000".
            get => pAliqEfet.ToString("F4", CultureInfo.InvariantCulture);
            set => pAliqEfet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        public static gRed Criar()
        {
            return new gRed();
        }

        public gRed ComPercentualReducaoAliquota(decimal percentualReducaoAliquota)
        {
            pRedAliq = percentualReducaoAliquota;
            return this;
        }

        /// <summary>
        /// Stored as passed; it is not computed from pRedAliq.
        /// </summary>
        public gRed ComPercentualAliquotaEfetiva(decimal percentualAliquotaEfetiva)
        {
            pAliqEfet = percentualAliquotaEfetiva;
            return this;
        }
    }
}
