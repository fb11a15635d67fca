/*
 * Mirrors the municipal group for state-level IBS: a rate, the optional gDif, gDevTrib and gRed
 * children, and the amount, filled through Criar and chained Com calls that each return the same
 * object.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs
{
    using System.Globalization;
    using System.Xml.Serialization;

    public class gIBSUF
    {
        [XmlIgnore]
        public decimal pIBSUF { get; set; }

        [XmlElement(ElementName = "pIBSUF")]
        public string stringpIBSUF
        {
            get => pIBSUF.ToString("F2", CultureInfo.InvariantCulture);
            // Parsing uses NumberStyles.AllowDecimalPoint with the invariant culture, so "0.5"
            // reads as 0.5 while "0,5" throws.
            set => pIBSUF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each child stays null, and so out of the XML, unless its Com method is called.
        /// </summary>
        [XmlElement(ElementName = "gDif")]
        public gDif gDif { get; set; }

        [XmlElement(ElementName = "gDevTrib")]
        public gDevTrib gDevTrib { get; set; }

        [XmlElement(ElementName = "gRed")]
        public gRed gRed { get; set; }

        [XmlIgnore]
        public decimal vIBSUF { get; set; }

        [XmlElement(ElementName = "vIBSUF")]
        public string stringvIBSUF
        {
            get => vIBSUF.ToString("F2", CultureInfo.InvariantCulture);
            set => vIBSUF = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        public static gIBSUF Criar()
        {
            return new gIBSUF();
        }

        public gIBSUF ComPercentualIbsUf(decimal percentualIbsUf)
        {
            pIBSUF = percentualIbsUf;
            return this;
        }

        public gIBSUF ComgDif(gDif gDif)
        {
            this.gDif = gDif;
            return this;
        }

        public gIBSUF ComgDevTrib(gDevTrib gDevTrib)
        {
            this.gDevTrib = gDevTrib;
            return this;
        }

        public gIBSUF ComgRed(gRed gRed)
        {
            this.gRed = gRed;
            return this;
        }

        /// <summary>
        /// The amount is stored as given; nothing checks it against pIBSUF or any base value.
        /// </summary>
        public gIBSUF ComValorIbsUf(decimal valorIbsUf)
        {
            vIBSUF = valorIbsUf;
            return this;
        }
    }
}
