/*
 * Models the municipal IBS group: a rate, optional deferral, return and reduction groups, and the
 * resulting amount, all set by a fluent chain starting at Criar. No amount is derived from the
 * rate; the caller supplies both.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs
{
    using System.Globalization;
    using System.Xml.Serialization;

    public class gIBSMun
    {
        [XmlIgnore]
        public decimal pIBSMun { get; set; }

        [XmlElement(ElementName = "pIBSMun")]
        public string stringpIBSMun
        {
            get => pIBSMun.ToString("F2", CultureInfo.InvariantCulture);
            set => pIBSMun = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// These three groups are optional children; the serializer writes elements in declaration
        /// order, so the rate comes first, then the groups, then the amount.
        /// </summary>
        [XmlElement(ElementName = "gDif")]
        public gDif gDif { get; set; }

        [XmlElement(ElementName = "gDevTrib")]
        public gDevTrib gDevTrib { get; set; }

        [XmlElement(ElementName = "gRed")]
        public gRed gRed { get; set; }

        [XmlIgnore]
        public decimal vIBSMun { get; set; }

        [XmlElement(ElementName = "vIBSMun")]
        public string stringvIBSMun
        {
            // Written with two decimals in invariant format, so 87.5 becomes "87.50"; a negative
            // value can be written but not read back, as parsing allows no sign.
            get => vIBSMun.ToString("F2", CultureInfo.InvariantCulture);
            set => vIBSMun = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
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
