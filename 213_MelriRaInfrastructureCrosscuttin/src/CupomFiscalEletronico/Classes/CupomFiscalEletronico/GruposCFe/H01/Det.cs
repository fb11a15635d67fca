/*
 * Holds one coupon item: its nItem attribute, the product and tax groups, and optional extra text.
 * The versioned constructor builds Prod from the layout version, while the parameterless one
 * leaves Prod null. Imposto is created by its initializer in both constructors, which
 * InfCFe.AdicionarDet relies on when summing.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.I01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.M01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.H01
{
    public class Det
    {
        public Det()
        {
        }

        public Det(VersaoLayoutXml versao)
        {
            Prod = new Prod(versao);
        }

        [XmlAttribute(AttributeName = "nItem")]
        public int nItem { get; set; }

        [XmlElement(ElementName = "prod")]
        public Prod Prod { get; set; }

        [XmlElement(ElementName = "imposto")]
        public Imposto Imposto { get; set; } = new Imposto();

        private string _infAdProd;

        [XmlElement(ElementName = "infAdProd")]
        public string infAdProd
        {
            get
            {
                // Empty text yields null, so no infAdProd element is written.
                if (!string.IsNullOrEmpty(_infAdProd))
                {
                    return _infAdProd;
                }

                return null;
            }
            set
            {
                _infAdProd = value;
            }
        }
    }
}
