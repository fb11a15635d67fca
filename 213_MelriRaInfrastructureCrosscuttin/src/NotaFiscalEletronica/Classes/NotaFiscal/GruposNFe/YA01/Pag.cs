/*
 * Payment group that can carry a detPag list, a direct tPag/vPag pair, or both. Sentinel values
 * suppress fields that were not set: -1 for tPag and zero for vPag and vTroco.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01
{
    public class Pag
    {
        #region Construtores

        public Pag()
        {
            // -1 marks tPag as unset so that stringTPag returns null; 0 cannot serve as the
            // sentinel because it would be written as "00".
            tPag = -1;
        }

        #endregion Construtores

        #region Propriedades

        [XmlElement(ElementName = "detPag")]
        public List<detPag> detPag { get; set; }

        [XmlIgnore]
        public decimal vTroco { get; set; }

        [XmlElement(ElementName = "vTroco")]
        public string stringVTroco
        {
            // Zero change omits vTroco; any other value gets two fixed decimals, so 12.5 becomes
            // "12.50".
            get { return vTroco != Decimal.Zero ? vTroco.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set
            {
                // AllowDecimalPoint rejects a sign, so negative text makes Parse throw.
                vTroco = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }
        #endregion Propriedades

        #region Evolução das formas de pagamento FASE 3

        [XmlIgnore]
        public int tPag { get; set; }

        [XmlElement(ElementName = "tPag")]
        public string stringTPag
        {
            // The -1 sentinel omits tPag; other values are padded to two digits, so 1 becomes
            // "01".
            get { return tPag == -1 ? null : tPag.ToString("00"); }
            set { tPag = int.Parse(value); }
        }

        [XmlIgnore]
        public decimal vPag { get; set; }

        [XmlElement(ElementName = "vPag")]
        public string stringVPag
        {
            // Zero omits vPag here, whereas detPag always writes its vPag.
            get { return vPag != Decimal.Zero ? vPag.ToString("F2", CultureInfo.InvariantCulture) : null; }
            set { vPag = Decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlElement(ElementName = "card")]
        public Card card { get; set; }

        #endregion
    }
}
