using System;
using System.Xml.Serialization;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
    /// <summary>
    /// Single-phase taxation of an item: four optional modes and item totals for IBS and CBS.
    /// </summary>
    public class gIBSCBSMono
    {
        /// <summary>
        /// Grupo de IBS/CBS Monofásica sobre alíquota padrão
        /// </summary>
        [XmlElementAttribute(ElementName = "gMonoPadrao")]
        public gMonoPadrao gMonoPadrao { get; set; }

        /// <summary>
        /// Grupo de IBS/CBS Monofásica sobre alíquota padrão com valor retido anteriormente        
        /// </summary>
        [XmlElementAttribute(ElementName = "gMonoReten")]
        public gMonoReten gMonoReten { get; set; }

        /// <summary>
        /// IBS/CBS Monofásica com valor retido anteriormente
        /// </summary>
        [XmlElementAttribute(ElementName = "gMonoRet")]
        public gMonoRet gMonoRet { get; set; }

        /// <summary>
        /// Tributação Monofásica diferimento do IBS e CBS Monofásica
        /// </summary>
        [XmlElementAttribute(ElementName = "gMonoDif")]
        public gMonoDif gMonoDif { get; set; }

        /// <summary>
        /// Valor total do IBS monofásico do item
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vTotIBSMonoItem { get; set; }
        [XmlElementAttribute(ElementName = "vTotIBSMonoItem")]
        public string stringvTotIBSMonoItem
        {
            // The totals are stored as given, not summed from the mode groups, and are always
            // written even as "0.00".
            get { return vTotIBSMonoItem.ToString("F2", CultureInfo.InvariantCulture); }
            set { vTotIBSMonoItem = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Valor total do CBS monofásico do item
        /// </summary>
        [XmlIgnoreAttribute]
        public decimal vTotCBSMonoItem { get; set; }
        [XmlElementAttribute(ElementName = "vTotCBSMonoItem")]
        public string stringvTotCBSMonoItem
        {
            get { return vTotCBSMonoItem.ToString("F2", CultureInfo.InvariantCulture); }
            set { vTotCBSMonoItem = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture); }
        }
    }
}
