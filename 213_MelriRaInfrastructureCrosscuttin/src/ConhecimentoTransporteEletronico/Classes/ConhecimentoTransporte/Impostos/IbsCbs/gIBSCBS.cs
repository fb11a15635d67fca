/*
 * Holds the IBS/CBS tax group for XML serialization and offers a fluent builder: Criar starts a
 * chain, and each Com method sets one value or nested group and returns the same instance. Amounts
 * are kept as decimals for code and shown to the serializer through string twins, while nested
 * groups such as gIBSUF, gIBSMun and gCBS are built separately and attached whole.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos.IbsCbs
{
    using System.Globalization;
    using System.Xml.Serialization;

    public class gIBSCBS
    {
        [XmlIgnore]
        public decimal vBC { get; set; }

        /// <summary>
        /// String twin of vBC, written with two decimals and a point, so 1234.567 becomes "1234.57"
        /// on any machine culture; reading accepts only digits and one point, so a sign, spaces or
        /// thousands separators throw.
        /// </summary>
        [XmlElement(ElementName = "vBC")]
        public string stringvBC
        {
            get => vBC.ToString("F2", CultureInfo.InvariantCulture);
            set => vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Nested groups left null are left out of the output, since XmlSerializer writes no
        /// element for a null reference here.
        /// </summary>
        [XmlElement(ElementName = "gIBSUF")]
        public gIBSUF gIBSUF { get; set; }

        [XmlElement(ElementName = "gIBSMun")]
        public gIBSMun gIBSMun { get; set; }

        [XmlIgnore]
        public decimal vIBS { get; set; }

        [XmlElement(ElementName = "vIBS")]
        public string stringvIBS
        {
            get => vIBS.ToString("F2", CultureInfo.InvariantCulture);
            set => vIBS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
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

        /// <summary>
        /// No chained setter checks its input; a group set twice keeps the last one passed.
        /// </summary>
        public static gIBSCBS Criar()
        {
            return new gIBSCBS();
        }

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

        public gIBSCBS ComgTribCompraGov(gTribCompraGov gTribCompraGov)
        {
            this.gTribCompraGov = gTribCompraGov;

            return this;
        }
    }
}
