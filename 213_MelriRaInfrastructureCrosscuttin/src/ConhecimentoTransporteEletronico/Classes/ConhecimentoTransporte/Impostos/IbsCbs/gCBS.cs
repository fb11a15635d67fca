/*
 * Holds one CBS tax group for XML serialization. Each decimal amount sits in an XmlIgnore property
 * and reaches XmlSerializer through a string twin that formats and parses it with the invariant
 * culture. Criar and the Com... methods set values on one instance and return it for chaining.
 * Elements are written in declaration order: pCBS, gDif, gDevTrib, gRed, vCBS.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs
{
    public class gCBS
    {
        [XmlIgnore]
        public decimal pCBS { get; set; }

        [XmlElement(ElementName = "pCBS")]
        public string stringpCBS
        {
            // Always writes two decimals with a dot, e.g. 12.5 becomes "12.50" and 3.14159 becomes
            // "3.14", so pCBS is written even at 0, as "0.00".
            get => pCBS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            set => pCBS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Stays null unless set, and XmlSerializer writes no gDif element for a null reference.
        /// </summary>
        [XmlElement(ElementName = "gDif")]
        public gDif gDif { get; set; }

        [XmlElement(ElementName = "gDevTrib")]
        public gDevTrib gDevTrib { get; set; }

        [XmlElement(ElementName = "gRed")]
        public gRed gRed { get; set; }

        [XmlIgnore]
        public decimal vCBS { get; set; }

        [XmlElement(ElementName = "vCBS")]
        public string stringvCBS
        {
            get => vCBS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            set => vCBS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture);
        }

        public static gCBS Criar()
        {
            return new gCBS();
        }

        public gCBS ComPercentualCbs(decimal percentualCbs)
        {
            pCBS = percentualCbs;
            return this;
        }

        public gCBS ComgDif(gDif gDif)
        {
            this.gDif = gDif;
            return this;
        }

        public gCBS ComgDevTrib(gDevTrib gDevTrib)
        {
            this.gDevTrib = gDevTrib;
            return this;
        }

        public gCBS ComgRed(gRed gRed)
        {
            this.gRed = gRed;
            return this;
        }

        public gCBS ComValorCbs(decimal valorCbs)
        {
            vCBS = valorCbs;
            return this;
        }
    }
}
