/*
 * Carries the pIBSUF rate and vIBSUF amount with optional gDif, gDevTrib and gRed groups, matching
 * the shape of gCBS and gIBSMun so the same child types serve all three. Decimals go to XML as
 * two-decimal invariant strings, and XmlSerializer omits null children.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs
{
    public class gIBSUF
    {
        [XmlIgnore] public decimal pIBSUF { get; set; }

        [XmlElement(ElementName = "pIBSUF")]
        public string stringpIBSUF
        {
            // The rate and vIBSUF are always written, even at zero, as "0.00".
            get => pIBSUF.ToString("F2", CultureInfo.InvariantCulture);
            set => pIBSUF = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlElement(ElementName = "gDif")]
        public gDif gDif { get; set; }

        [XmlElement(ElementName = "gDevTrib")]
        public gDevTrib gDevTrib { get; set; }

        [XmlElement(ElementName = "gRed")]
        public gRed gRed { get; set; }

        [XmlIgnore] public decimal vIBSUF { get; set; }

        [XmlElement(ElementName = "vIBSUF")]
        public string stringvIBSUF
        {
            get => vIBSUF.ToString("F2", CultureInfo.InvariantCulture);
            // A missing vIBSUF element leaves the property at 0, because the setter is never
            // called.
            set => vIBSUF = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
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

        /// <summary>
        /// vIBSUF is not recalculated from gRed; it keeps whatever value ComValorIbsUf stored.
        /// </summary>
        public gIBSUF ComgRed(gRed gRed)
        {
            this.gRed = gRed;
            return this;
        }

        public gIBSUF ComValorIbsUf(decimal valorIbsUf)
        {
            vIBSUF = valorIbsUf;
            return this;
        }
    }
}
