using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    /// <summary>
    /// ICMS group for amounts already withheld by substitution, with the CST written as two digits.
    /// Several tags appear only when VersaoNotasTecnicas.GerarInformacaoNT2018005() returns true.
    /// </summary>
    public class ICMSST
    {
        #region ICMSST

        /// <summary>
        /// Origem da mercadoria: <br />
        /// "0" - Nacional Indisponivel na versão 4.00 <br />
        /// "1" - Estrangeira - Importação direta <br />
        /// "2" - Estrangeira - Adquirida no mercado interno <br />
        /// "3" - Nacional, mercadoria ou bem com Conteúdo de Importação superior a 40%. <br />
        /// "4" - Nacional, cuja produção tenha sido feita em conformidade com os processos produtivos básicos de que tratam as legislações citadas nos Ajustes. <br />
        /// "5" - Nacional, mercadoria ou bem com Conteúdo de Importação inferior ou igual a 40% <br />
        /// "6" - Estrangeira - Importação direta, sem similar nacional, constante em lista da CAMEX e gás natural <br />
        /// "7" - Estrangeira - Adquirida no mercado interno, sem similar nacional, constante em lista da CAMEX e gás natural <br />
        /// "8" - Nacional, mercadoria ou bem com Conteúdo de Importação superior a 70%. 
        /// 
        /// </summary>
        [XmlElement(ElementName = "orig")]
        public int orig
        {
            get;
            set;
        }

        /// <summary>
        /// Tributação pelo ICMS (CST)
        /// </summary>    
        [XmlIgnore]
        public int CST
        {
            get;
            set;
        }
        [XmlElement(ElementName = "CST")]
        public string stringCST
        {
            // Formatted with at least two digits, for example 60 becomes "60" and 0 becomes "00".
            get { return this.CST.ToString("00"); }
            set { this.CST = Int32.Parse(value); }
        }

        /// <summary>
        /// Valor da BC do ICMS ST retido
        /// </summary>       
        [XmlIgnore]
        public decimal vBCSTRet
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vBCSTRet")]
        public string stringVBCSTRet
        {
            get { return this.vBCSTRet.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.vBCSTRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Alíquota suportada pelo consumidor final
        /// </summary>        
        [XmlIgnore]
        public decimal pST
        {
            get;
            set;
        }
        [XmlElement(ElementName = "pST")]
        public string stringPST
        {
            get
            {
                // The pST tag exists only under NT 2018.005. When that check is false, the tag is
                // omitted even if pST is set.
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005())
                    return null;
                return this.pST.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.pST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Informar o valor do ICMS Próprio do Substituto cobrado em operação anterior
        /// </summary>        
        [XmlIgnore]
        public decimal vICMSSubstituto
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vICMSSubstituto")]
        public string stringVICMSSubstituto
        {
            get
            {
                // This is gated by the same technical-note check as pST, and it is written even
                // when the value is zero.
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005())
                    return null;
                return this.vICMSSubstituto.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.vICMSSubstituto = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Valor do ICMS ST retido
        /// </summary>       
        [XmlIgnore]
        public decimal vICMSSTRet
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vICMSSTRet")]
        public string stringVICMSSTRet
        {
            get { return this.vICMSSTRet.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.vICMSSTRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Tag de valor de BC
        /// </summary>
        [XmlIgnore]
        public decimal vBCFCPSTRet { get; set; }

        [XmlElement(ElementName = "vBCFCPSTRet")]
        public string stringVBCFCPSTRet
        {
            get
            {
                // The three FCP-ST-withheld tags share one gate: the technical-note check and a
                // positive pFCPSTRet. The base and value are only ever written alongside the
                // percentage.
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005()
                    || this.pFCPSTRet <= 0)
                    return null;
                return this.vBCFCPSTRet.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.vBCFCPSTRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Tag de percentual
        /// </summary>
        [XmlIgnore]
        public decimal pFCPSTRet { get; set; }

        [XmlElement(ElementName = "pFCPSTRet")]
        public string stringPFCPSTRet
        {
            get
            {
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005()
                    || this.pFCPSTRet <= 0)
                    return null;
                return this.pFCPSTRet.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.pFCPSTRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Tag de valor
        /// </summary>
        [XmlIgnore]
        public decimal vFCPSTRet { get; set; }

        [XmlElement(ElementName = "vFCPSTRet")]
        public string stringVFCPSTRet
        {
            get
            {
                // A zero vFCPSTRet is still written as "0.00" when the percentage is positive.
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005()
                    || this.pFCPSTRet <= 0)
                    return null;
                return this.vFCPSTRet.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.vFCPSTRet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Informar o valor da BC do ICMS ST da UF de destino. (NT2016.002)
        /// </summary>       
        [XmlIgnore]
        public decimal vBCSTDest
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vBCSTDest")]
        public string stringVBCSTDest
        {
            // The destination-state ST tags carry no version or zero check, so they are always
            // written, as "0.00" when unset.
            get { return this.vBCSTDest.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.vBCSTDest = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Informar o valor do ICMS ST da UF de destino (NT2016.002)
        /// </summary>        
        [XmlIgnore]
        public decimal vICMSSTDest
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vICMSSTDest")]
        public string stringVICMSSTDest
        {
            get { return this.vICMSSTDest.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.vICMSSTDest = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Percentual de redução da base de cálculo efetiva.
        /// </summary>        
        [XmlIgnore]
        public decimal pRedBCEfet
        {
            get;
            set;
        }
        [XmlElement(ElementName = "pRedBCEfet")]
        public string stringPRedBCEfet
        {
            get
            {
                // The four effective-ICMS tags depend on the technical-note check and on
                // pICMSEfet. When the effective rate is zero, the whole effective group is left
                // out.
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005())
                    return null;
                // This only requires pICMSEfet to be non-zero, so a zero reduction is still
                // written as "0.00" alongside a non-zero effective rate.
                if (this.pICMSEfet == 0.00M)
                    return null;
                return this.pRedBCEfet.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.pRedBCEfet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Valor da base de cálculo efetiva
        /// </summary>       
        [XmlIgnore]
        public decimal vBCEfet
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vBCEfet")]
        public string stringVBCEfet
        {
            get
            {
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005())
                    return null;
                // Both the base and the rate must be positive. A zero base alone drops this tag
                // while pICMSEfet is still written.
                if (this.vBCEfet <= 0 || this.pICMSEfet <= 0)
                    return null;
                return this.vBCEfet.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.vBCEfet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Alíquota do ICMS efetivo
        /// </summary>        
        [XmlIgnore]
        public decimal pICMSEfet
        {
            get;
            set;
        }
        [XmlElement(ElementName = "pICMSEfet")]
        public string stringPICMSEfet
        {
            get
            {
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005())
                    return null;
                if (this.pICMSEfet == 0.00M)
                    return null;
                return this.pICMSEfet.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.pICMSEfet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Valor do ICMS efetivo        
        /// </summary>        
        [XmlIgnore]
        public decimal vICMSEfet
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vICMSEfet")]
        public string stringVICMSEfet
        {
            get
            {
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005())
                    return null;
                // This is the same rule as vBCEfet: the value and the effective rate must both be
                // positive.
                if (this.vICMSEfet <= 0 || this.pICMSEfet <= 0)
                    return null;
                return this.vICMSEfet.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.vICMSEfet = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        #endregion

    }
}
