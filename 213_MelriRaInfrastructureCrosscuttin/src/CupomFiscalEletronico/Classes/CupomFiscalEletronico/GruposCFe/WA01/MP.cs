/*
 * Holds one payment line of the receipt for XML serialization. The numeric code and amount are
 * kept as typed properties and are written through string shadow properties that fix their text
 * format, while a read-only description turns the code into a display label.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.WA01
{
    public class MP
    {
        [XmlIgnore]
        public int cMP { get; set; }//formaPagto  
        [XmlElement(ElementName = "cMP")]
        public string stringCMP { get { return cMP.ToString("00"); } set { cMP = int.Parse(value); } }
        [XmlIgnore]
        public decimal vMP { get; set; }//valor pago  
        [XmlElement(ElementName = "vMP")]
        public string stringvMP { get { return vMP.ToString("F2", System.Globalization.CultureInfo.InvariantCulture); } set { vMP = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo); } }

        [XmlIgnore]
        public string DescricaoMP
        {
            get
            {
                // Any code not listed, such as 0 or 1, falls through to the default label.
                switch (cMP)
                {
                    case 2:
                        return "Cheque";
                    case 3:
                        return "Cartão de Crédito";
                    case 4:
                        return "Cartão de Débito";
                    case 5:
                        return "Crédito Loja";
                    case 10:
                        return "Vale Alimentação";
                    case 11:
                        return "Vale Refeição";
                    case 12:
                        return "Vale Presente";
                    case 13:
                        return "Vale Combustível";
                    case 15:
                        return "Boleto bancário";
                    case 16:
                        return "Depósito bancário";
                    case 17:
                        return "Pagamento instantâneo (PIX)";
                    case 18:
                        return "Transf. bancária, carteira digital";
                    case 19:
                        return "Programa de fidelidade, Cashback, Crédito Virtual";
                    case 90:
                        return "Sem pagamento";
                    case 99:
                        return "Outros";
                    default:
                        return "Dinheiro";
                }
            }
        }

        /// <summary>
        /// Defaults to "001", so the element is written unless a caller sets this to null.
        /// </summary>
        [XmlElement(ElementName = "cAdmC")]
        public string cAdmC { get; set; } = "001";
    }
}
