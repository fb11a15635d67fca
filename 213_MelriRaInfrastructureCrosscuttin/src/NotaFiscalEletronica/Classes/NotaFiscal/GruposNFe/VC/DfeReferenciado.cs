/*
 * Refers to another electronic document by its access key and item number: the key passes straight
 * through, and the item number is written only when it is not zero.
 */
using System;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.VC
{
    public class DfeReferenciado
    {
        [XmlIgnore]
        public string chaveAcesso { get; set; }
        
        [XmlElement(ElementName = "chaveAcesso")]
        public string stringcChaveAcesso
        {
            // The key is a plain pass-through, so a null key writes no element.
            get { return chaveAcesso; }
            set { chaveAcesso = value; }
        }
        [XmlIgnore]
        public int nItem { get; set; }

        [XmlElement(ElementName = "nItem")]
        public string stringnItem
        {
            get
            {
                // Zero gives no nItem element, and 4 is written as "4".
                if (nItem == 0)
                    return null;
                return nItem.ToString();
            }
            set
            {
                // Convert.ToInt32 returns 0 for a null string, which the getter then treats as
                // absent.
                nItem = Convert.ToInt32(value);
            }
        }
    }
}
