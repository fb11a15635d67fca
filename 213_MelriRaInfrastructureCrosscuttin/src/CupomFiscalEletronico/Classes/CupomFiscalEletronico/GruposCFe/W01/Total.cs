
/*
 * Builds the totals group. ICMSTot, ISSQNtot and DescAcrEntr are child elements left out when
 * null, and two decimals are written through string twins. SetarAcrescimo and SetarDesconto share
 * one DescAcrEntr that is created only when first needed, so either call order fills both of its
 * fields on the same object.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.W01
{
    public class Total
    {
        [System.Xml.Serialization.XmlElement(ElementName = "ICMSTot")]
        public ICMSTot ICMSTot { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "ISSQNtot")]
        public ISSQNtot ISSQNtot { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "DescAcrEntr")]
        public DescAcrEntr DescAcrEntr { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vCFeLei12741 { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vCFeLei12741")]
        public string stringvCFeLei12741 
        {
            get
            {
                // A zero or negative value gives null and drops the element. vCFe below is dropped
                // only at exact zero, so a negative vCFe is still written.
                if (vCFeLei12741 <= 0)
                    return null;
                return vCFeLei12741.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vCFeLei12741 = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            } 
        }

        [System.Xml.Serialization.XmlIgnore]
        public decimal vCFe { get; set; }

        [System.Xml.Serialization.XmlElement(ElementName = "vCFe")]
        public string stringvCFe
        {
            get
            {
                if (vCFe == decimal.Zero)
                    return null;
                return vCFe.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                vCFe = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        public void SetarAcrescimo(decimal acrescimo)
        {
            // A zero never creates DescAcrEntr and never clears an earlier value:
            // SetarAcrescimo(5) followed by SetarAcrescimo(0) leaves vAcresSubtot at 5.
            if (acrescimo == decimal.Zero)
                return;

            // The child is created only on first need, so when both amounts are zero no
            // DescAcrEntr element is written.
            if (DescAcrEntr == null)
                DescAcrEntr = new DescAcrEntr();
            DescAcrEntr.vAcresSubtot = acrescimo;
        }

        public void SetarDesconto(decimal desconto)
        {
            if (desconto == decimal.Zero)
                return;

            if (DescAcrEntr == null)
                DescAcrEntr = new DescAcrEntr();
            // A repeated call replaces vDescSubtot rather than adding to it.
            DescAcrEntr.vDescSubtot = desconto;
        }
    }
}
