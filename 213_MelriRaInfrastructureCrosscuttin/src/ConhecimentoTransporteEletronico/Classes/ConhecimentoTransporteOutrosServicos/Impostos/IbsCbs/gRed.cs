/*
 * Holds the pRedAliq and pAliqEfet percentages for XmlSerializer. The object is attached under
 * gCBS, gIBSUF or gIBSMun and filled via Criar and chained Com calls.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs
{
    public class gRed
    {
        [XmlIgnore] public decimal pRedAliq { get; set; }

        [XmlElement(ElementName = "pRedAliq")]
        public string stringpRedAliq
        {
            // Written with two decimals, so 40 becomes "40.00".
            get => pRedAliq.ToString("F2", CultureInfo.InvariantCulture);
            set => pRedAliq = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlIgnore] public decimal pAliqEfet { get; set; }

        [XmlElement(ElementName = "pAliqEfet")]
        public string stringpAliqEfet
        {
            // Unlike the other IbsCbs values here, this one keeps four decimals: 12.3456789 is
            // written as "12.3457" and 0.9 as "0.9000".
            get => pAliqEfet.ToString("F4", CultureInfo.InvariantCulture);
            set => pAliqEfet = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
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
        /// pAliqEfet is stored as given and is not derived from pRedAliq.
        /// </summary>
        public gRed ComPercentualAliquotaEfetiva(decimal percentualAliquotaEfetiva)
        {
            pAliqEfet = percentualAliquotaEfetiva;
            return this;
        }
    }
}
