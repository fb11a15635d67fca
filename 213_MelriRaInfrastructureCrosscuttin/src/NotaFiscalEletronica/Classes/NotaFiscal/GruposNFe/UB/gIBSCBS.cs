using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    /// <summary>
    /// Main IBS/CBS group of an item: shared base, state and municipal IBS, total IBS, CBS and
    /// optional regular or government-purchase taxation.
    /// </summary>
    public class gIBSCBS
    {
        /// <summary>
        /// Valor da BC IBS
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vBC { get; set; }
        [XmlElementAttribute(ElementName = "vBC")]
        public string stringvBC
        {
            // vBC is written once here and used by both the state and municipal IBS groups. Each
            // group has its own rate.
            get { return vBC.ToString("F2", CultureInfo.InvariantCulture); }
            set { vBC = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Grupo do IBS Estadual
        /// </summary>
        [XmlElementAttribute(ElementName = "gIBSUF")]
        public gIBSUF gIBSUF { get; set; }

        /// <summary>
        /// Grupo do IBS municipal
        /// </summary>
        [XmlElementAttribute(ElementName = "gIBSMun")]
        public gIBSMun gIBSMun { get; set; }

        /// <summary>
        /// Valor do IBS
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vIBS { get; set; }
        /// <summary>
        /// vIBS is stored as given. Nothing here sums it from vIBSUF and vIBSMun, so the caller
        /// keeps them consistent.
        /// </summary>
        [XmlElementAttribute(ElementName = "vIBS")]
        public string stringvIBS
        {
            get { return vIBS.ToString("F2", CultureInfo.InvariantCulture); }
            set { vIBS = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Grupo do CBS
        /// </summary>
        [XmlElementAttribute(ElementName = "gCBS")]
        public gCBS gCBS { get; set; }

        /// <summary>
        /// Tributação Regular
        /// </summary>
        [XmlElementAttribute(ElementName = "gTribRegular")]
        public gTribRegular gTribRegular { get; set; }

        /// <summary>
        /// Grupo de Informações de Compra Governamental
        /// </summary>
        [XmlElementAttribute(ElementName = "gTribCompraGov")]
        public gTribCompraGov gTribCompraGov { get; set; }
    }
}
