/*
 * Top-level group that gathers a base amount vBC, the gIBSUF and gIBSMun groups, the vIBS total,
 * gCBS and further optional groups, all serialized by XmlSerializer. Callers start from Criar and
 * chain Com methods, each of which stores its argument and returns this instance. Nothing here
 * computes or checks values: vIBS is not summed from the child groups, and any child left null is
 * not written.
 */
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos.IbsCbs
{
    public class gIBSCBS
    {
        [XmlIgnore] public decimal vBC { get; set; }

        [XmlElement(ElementName = "vBC")]
        public string stringvBC
        {
            // Written even when zero, as "0.00", unlike vIBS below.
            get => vBC.ToString("F2", CultureInfo.InvariantCulture);
            set => vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlElement(ElementName = "gIBSUF")]
        public gIBSUF gIBSUF { get; set; }

        [XmlElement(ElementName = "gIBSMun")]
        public gIBSMun gIBSMun { get; set; }

        [XmlIgnore] public decimal vIBS { get; set; }

        [XmlElement(ElementName = "vIBS")]
        public string stringvIBS
        {
            // A non-positive total gives null and the element is dropped, so a 0.00 read from XML
            // disappears when the object is written again, while 3.456 is written as "3.46".
            get => vIBS <= 0 ? null : vIBS.ToString("F2", CultureInfo.InvariantCulture);
            // Accepts only digits and a dot, so a leading minus or whitespace throws
            // FormatException.
            set => vIBS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        [XmlElement(ElementName = "gCBS")]
        public gCBS gCBS { get; set; }

        [XmlElement(ElementName = "gTribRegular")]
        public gTribRegular gTribRegular { get; set; }

        [XmlElement(ElementName = "gIBSCredPres")]
        public gIBSCredPres gIBSCredPres { get; set; }

        [XmlElement(ElementName = "gCBSCredPres")]
        public gCBSCredPres gCBSCredPres { get; set; }

        [XmlElement(ElementName = "gTribCompraGov")]
        public gTribCompraGov gTribCompraGov { get; set; }

        public static gIBSCBS Criar()
        {
            return new gIBSCBS();
        }

        /// <summary>
        /// No rounding is applied when the value is stored; two decimals apply only on writing, so
        /// 100.1234 is kept in full and written as "100.12".
        /// </summary>
        public gIBSCBS ComValorBaseCalculo(decimal valorBaseCalculo)
        {
            vBC = valorBaseCalculo;
            return this;
        }

        public gIBSCBS ComgIBSUF(gIBSUF gIBSUF)
        {
            this.gIBSUF = gIBSUF;
            return this;
        }

        public gIBSCBS ComgIBSMun(gIBSMun gIBSMun)
        {
            this.gIBSMun = gIBSMun;
            return this;
        }

        public gIBSCBS ComValorIbs(decimal valorIbs)
        {
            vIBS = valorIbs;
            return this;
        }

        public gIBSCBS ComgCBS(gCBS gCBS)
        {
            this.gCBS = gCBS;
            return this;
        }

        public gIBSCBS ComgTribRegular(gTribRegular gTribRegular)
        {
            this.gTribRegular = gTribRegular;
            return this;
        }

        public gIBSCBS ComgIBSCredPres(gIBSCredPres gIBSCredPres)
        {
            this.gIBSCredPres = gIBSCredPres;
            return this;
        }

        public gIBSCBS ComgCBSCredPres(gCBSCredPres gCBSCredPres)
        {
            this.gCBSCredPres = gCBSCredPres;
            return this;
        }

        /// <summary>
        /// As with every Com method here, a later call replaces the earlier reference instead of
        /// merging with it.
        /// </summary>
        public gIBSCBS ComgTribCompraGov(gTribCompraGov gTribCompraGov)
        {
            this.gTribCompraGov = gTribCompraGov;
            return this;
        }
    }
}
