/*
 * Serializes fuel-specific product data. The elements pGLP, pGNn, pGNi and vPart share one private
 * flag, which the pGLP getter sets when cProdANP differs from
 * TipoProdutoANPValueObjectService.Glp.Codigo, and once set it is never cleared. While the flag is
 * set, the three percentages are left out when zero and vPart is always left out; while it is
 * clear, all four are written even when zero. The other decimals follow zero-omitted or
 * positive-only rules with invariant formatting.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01
{
    public class comb
    {
        [XmlElement(ElementName = "cProdANP")]
        public int cProdANP { get; set; }

        [XmlIgnore]
        public decimal pMixGN { get; set; }

        [XmlElement(ElementName = "pMixGN")]
        public string stringPMixGN
        {
            get
            {
                // Zero gives null and no element, and 0.25 is written as "0.2500".
                if (this.pMixGN == 0)
                    return null;
                return this.pMixGN.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                this.pMixGN = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlElement(ElementName = "descANP")]
        public string descANP { get; set; }

        [XmlIgnore]
        public decimal pGLP { get; set; }

        [XmlElement(ElementName = "pGLP")]
        public string stringPGLP
        {
            get
            {
                // This getter has a side effect: each read may set the flag, because the argument
                // is true whenever cProdANP is not the Glp code.
                SetarNaoGerarTagPercentualGasNatural(TipoProdutoANPValueObjectService.Glp.Codigo != cProdANP);

                // For example, with cProdANP not the Glp code and pGLP at 0, the element is left
                // out; with cProdANP equal to the Glp code and the flag still clear, "0.00" is
                // written.
                if (this.pGLP == 0 && _naoGerarTagPercentualGasNatural)
                    return null;

                return this.pGLP.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                this.pGLP = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal pGNn { get; set; }

        [XmlElement(ElementName = "pGNn")]
        public string stringPGNn
        {
            get
            {
                // This getter does not update the flag itself; it relies on the pGLP getter or an
                // earlier SetarNaoGerarTagPercentualGasNatural call having set it, and pGNi below
                // works the same way.
                if (this.pGNn == 0 && _naoGerarTagPercentualGasNatural)
                    return null;

                return this.pGNn.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                this.pGNn = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal pGNi { get; set; }

        [XmlElement(ElementName = "pGNi")]
        public string stringPGNi
        {
            get
            {
                if (this.pGNi == 0 && _naoGerarTagPercentualGasNatural)
                    return null;

                return this.pGNi.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                this.pGNi = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public decimal vPart { get; set; }

        [XmlElement(ElementName = "vPart")]
        public string stringVPart
        {
            get
            {
                // The result does not depend on vPart's value: with the flag set nothing is
                // written, and with it clear even 0 becomes "0.00".
                if (_naoGerarTagPercentualGasNatural)
                    return null;

                return vPart.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                vPart = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlElement(ElementName = "CODIF")]
        public string CODIF { get; set; }

        [XmlIgnore]
        public double qTemp { get; set; }

        [XmlElement(ElementName = "qTemp")]
        public string stringQTemp
        {
            get
            {
                // qTemp is a double and is written only when positive, with four decimals, so 20.5
                // becomes "20.5000".
                return qTemp > 0
                    ? this.qTemp.ToString("F4", CultureInfo.InvariantCulture)
                    : null;
            }
            set
            {
                this.qTemp = double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlElement(ElementName = "UFCons")]
        public string UFCons { get; set; }

        [XmlElement(ElementName = "CIDE")]
        public CIDE CIDE { get; set; }

        [XmlElement(ElementName = "encerrante")]
        public encerrante encerrante { get; set; }

        [XmlIgnore]
        public decimal pBio { get; set; }

        [XmlElement(ElementName = "pBio")]
        public string stringpBio
        {
            get
            {
                // A zero pBio is left out, and 12.5 becomes "12.5000".
                if (pBio == 0)
                    return null;
                return this.pBio.ToString("F4", CultureInfo.InvariantCulture);
            }
            set
            {
                this.pBio = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlElement(ElementName = "origComb")]
        public List<origComb> origComb { get; set; }

        /// <summary>
        /// The flag starts as false, and only SetarNaoGerarTagPercentualGasNatural writes it.
        /// </summary>
        private bool _naoGerarTagPercentualGasNatural;

        public void SetarNaoGerarTagPercentualGasNatural(bool naoGerarTagPercentualGasNatural)
        {
            // This is a one-way latch: once true, later calls with false return early, so the flag
            // stays true for the life of the instance, even if cProdANP later changes to the Glp
            // code.
            if (_naoGerarTagPercentualGasNatural) return;

            _naoGerarTagPercentualGasNatural = naoGerarTagPercentualGasNatural;
        }
    }
}
