/*
 * Holds the pIBSMun rate and vIBSMun amount plus optional gDif, gDevTrib and gRed groups for
 * XmlSerializer, built through Criar and chained Com methods. It is attached under gIBSCBS via
 * ComgIBSMun next to gIBSUF, and this code does not combine the values of either group into vIBS.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs
{
    public class gIBSMun
    {
        [XmlIgnore] public decimal pIBSMun { get; set; }

        [XmlElement(ElementName = "pIBSMun")]
        public string stringpIBSMun
        {
            // Written with two fixed decimals, so a rate of 1 becomes "1.00" and 0.1 becomes
            // "0.10".
            get => pIBSMun.ToString("F2", CultureInfo.InvariantCulture);
            set => pIBSMun = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlElement(ElementName = "gDif")]
        public gDif gDif { get; set; }

        [XmlElement(ElementName = "gDevTrib")]
        public gDevTrib gDevTrib { get; set; }

        [XmlElement(ElementName = "gRed")]
        public gRed gRed { get; set; }

        [XmlIgnore] public decimal vIBSMun { get; set; }

        [XmlElement(ElementName = "vIBSMun")]
        public string stringvIBSMun
        {
            get => vIBSMun.ToString("F2", CultureInfo.InvariantCulture);
            // Only digits and a single decimal point are accepted, so input such as "1,000.00" or
            // "-2.00" throws FormatException.
            set => vIBSMun = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        public static gIBSMun Criar()
        {
            return new gIBSMun();
        }

        public gIBSMun ComPercentualIbsMunicipio(decimal percentualIbsMunicipio)
        {
            pIBSMun = percentualIbsMunicipio;
            return this;
        }

        /// <summary>
        /// Passing null clears the group so that it is not written; the same holds for ComgDevTrib
        /// and ComgRed.
        /// </summary>
        public gIBSMun ComgDif(gDif gDif)
        {
            this.gDif = gDif;
            return this;
        }

        public gIBSMun ComgDevTrib(gDevTrib gDevTrib)
        {
            this.gDevTrib = gDevTrib;
            return this;
        }

        public gIBSMun ComgRed(gRed gRed)
        {
            this.gRed = gRed;
            return this;
        }

        public gIBSMun ComValorIbsMunicipio(decimal valorIbsMunicipio)
        {
            vIBSMun = valorIbsMunicipio;
            return this;
        }
    }
}
