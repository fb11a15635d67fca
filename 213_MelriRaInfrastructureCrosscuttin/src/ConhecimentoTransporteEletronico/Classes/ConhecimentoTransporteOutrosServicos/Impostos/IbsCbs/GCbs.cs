/*
 * Carries a CBS rate, its amount and optional gDif, gDevTrib and gRed groups for XmlSerializer,
 * built by chaining Com calls on the instance returned by Criar. The serializer skips the decimals
 * and writes them through string twins, and any child group left null produces no element.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs
{
    public class gCBS
    {
        [XmlIgnore] public decimal pCBS { get; set; }

        [XmlElement(ElementName = "pCBS")]
        public string stringpCBS
        {
            // Written with two fixed decimals in invariant culture, so 12.5 becomes "12.50", and a
            // zero rate is still written as "0.00".
            get => pCBS.ToString("F2", CultureInfo.InvariantCulture);
            // Only a decimal point is allowed, so a sign, spaces or thousands separators in the
            // XML make this parse throw.
            set => pCBS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlElement(ElementName = "gDif")]
        public gDif gDif { get; set; }

        [XmlElement(ElementName = "gDevTrib")]
        public gDevTrib gDevTrib { get; set; }

        [XmlElement(ElementName = "gRed")]
        public gRed gRed { get; set; }

        [XmlIgnore] public decimal vCBS { get; set; }

        [XmlElement(ElementName = "vCBS")]
        public string stringvCBS
        {
            get => vCBS.ToString("F2", CultureInfo.InvariantCulture);
            set => vCBS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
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

        /// <summary>
        /// Stores the reference as given, so the same gDif object can also be attached under gIBSUF
        /// or gIBSMun.
        /// </summary>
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
