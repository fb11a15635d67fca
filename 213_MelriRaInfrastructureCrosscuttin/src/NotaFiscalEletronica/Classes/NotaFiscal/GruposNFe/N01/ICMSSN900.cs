using System;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    /// <summary>
    /// Simples Nacional ICMS group for CSOSN 900. Each decimal is kept as a number and written
    /// through a paired string property, so the XML text never depends on the thread culture.
    /// </summary>
    public class ICMSSN900
    {
        public ICMSSN900()
        {
            // Defaults give a fresh instance a valid origin and CSOSN without further setup; the
            // serializer overwrites both when reading.
            this.orig = 0;
            this.CSOSN = 900;
        }

        #region ICMSSN900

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
        /// Tributação pelo Simples Nacional e CSOSN=900.
        /// </summary>    
        [XmlIgnore]
        public int CSOSN
        {
            get;
            set;
        }
        /// <summary>
        /// Padded to three digits, so 900 is written as "900" and a value like 5 as "005".
        /// Int32.Parse on read accepts the padded form.
        /// </summary>
        [XmlElement(ElementName = "CSOSN")]
        public string stringCSOSN
        {
            get { return this.CSOSN.ToString("000"); }
            set { this.CSOSN = Int32.Parse(value); }
        }

        /// <summary>
        /// Modalidade de determinação da BC do ICMS
        /// </summary>      
        [XmlElement(ElementName = "modBC")]
        public int modBC
        {
            get;
            set;
        }

        /// <summary>
        /// Valor da BC do ICMS
        /// </summary>       
        [XmlIgnore]
        public decimal vBC
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vBC")]
        public string stringVBC
        {
            // "F2" with the invariant culture always uses a dot and two decimals, for example
            // 1234.5 becomes "1234.50", whatever the machine's regional settings.
            get { return this.vBC.ToString("F2", CultureInfo.InvariantCulture); }
            // AllowDecimalPoint alone rejects a sign, thousands separators and surrounding
            // whitespace, so "-1.00" or "1,000.00" throws FormatException on read.
            set { this.vBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Percentual da Redução de BC
        /// </summary>        
        [XmlIgnore]
        public decimal pRedBC
        {
            get;
            set;
        }
        [XmlElement(ElementName = "pRedBC")]
        public string stringPRedBC
        {
            // The reduction percentage uses four decimals ("F4"), for example 12.5 becomes
            // "12.5000". Returning null makes XmlSerializer leave the tag out when the value is
            // zero.
            get {
                if (this.pRedBC != 0.00M)
                    return this.pRedBC.ToString("F4", CultureInfo.InvariantCulture);
                return null;
            }
            set { this.pRedBC = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }
        
        /// <summary>
        /// Alíquota do imposto
        /// </summary>        
        [XmlIgnore]
        public decimal pICMS
        {
            get;
            set;
        }
        [XmlElement(ElementName = "pICMS")]
        public string stringPICMS
        {
            get { return this.pICMS.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.pICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Valor do ICMS        
        /// </summary>        
        [XmlIgnore]
        public decimal vICMS
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vICMS")]
        public string stringVICMS
        {
            get { return this.vICMS.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.vICMS = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Modalidade de determinação da BC do ICMS ST: <br />
        /// "0" - Preço tabelado ou máximo sugerido; <br />
        /// "1" - Lista Negativa (valor); <br />
        /// "2" - Lista Positiva (valor);<br />
        /// "3" - Lista Neutra (valor); <br />
        /// "4" - Margem Valor Agregado (%); <br />
        /// "5" - Pauta (valor);
        /// </summary>        
        [XmlIgnore]
        public int modBCST
        {
            get;
            set;
        }
        [XmlElement(ElementName = "modBCST")]
        public string stringmodBCST
        {
            // modBCST is written only when vBCST is non-zero, so the ST modality and the ST base
            // appear or disappear together. Set vBCST before serializing, or the modality is
            // dropped even if it is set.
            get
            {
                if(this.vBCST != 0.00M)
                    return this.modBCST.ToString();
                return null;
            }
            set { this.modBCST = Int32.Parse(value); }
        }

        /// <summary>
        /// Percentual da margem de valor Adicionado do ICMS ST
        /// </summary>       
        [XmlIgnore]
        public decimal pMVAST
        {
            get;
            set;
        }
        [XmlElement(ElementName = "pMVAST")]
        public string stringPMVAST
        {
            get
            {
                // The added-value margin is only written for modality 4 (Margem Valor Agregado). A
                // non-zero pMVAST with any other modality is silently omitted.
                if (this.pMVAST != 0.00M && this.modBCST == 4)
                    return this.pMVAST.ToString("F2", CultureInfo.InvariantCulture);
                return null;
            }
            set { this.pMVAST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Percentual da Redução de BC do ICMS ST
        /// </summary>        
        [XmlIgnore]
        public decimal pRedBCST
        {
            get;
            set;
        }
        [XmlElement(ElementName = "pRedBCST")]
        public string stringPRedBCST
        {
            get {
                // Four decimals here as well, and the tag is omitted when the value is zero.
                if (this.pRedBCST != 0.00M)
                    return this.pRedBCST.ToString("F4", CultureInfo.InvariantCulture);
                return null;
            }
            set { this.pRedBCST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Valor da BC do ICMS ST
        /// </summary>       
        [XmlIgnore]
        public decimal vBCST
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vBCST")]
        public string stringVBCST
        {
            get
            {
                // A zero ST base drops vBCST and, through the modBCST getter, the modality tag
                // too.
                if (this.vBCST != 0.00M)
                    return this.vBCST.ToString("F2", CultureInfo.InvariantCulture);
                return null;
            }
            set { this.vBCST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Alíquota do imposto do ICMS ST
        /// </summary>        
        [XmlIgnore]
        public decimal pICMSST
        {
            get;
            set;
        }
        [XmlElement(ElementName = "pICMSST")]
        public string stringPICMSST
        {
            get
            {
                if(this.pICMSST != 0.00M)
                    return this.pICMSST.ToString("F2", CultureInfo.InvariantCulture);
                return null;
            }
            set { this.pICMSST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Valor do ICMS ST
        /// </summary>        
        [XmlIgnore]
        public decimal vICMSST
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vICMSST")]
        public string stringVICMSST
        {
            get {
                if (this.vICMSST != 0.00M)
                    return this.vICMSST.ToString("F2", CultureInfo.InvariantCulture);
                return null;
            }
            set { this.vICMSST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }


        /// <summary>
        /// Tag de valor de BC
        /// </summary>
        [XmlIgnore]
        public decimal vBCFCPST { get; set; }

        [XmlElement(ElementName = "vBCFCPST")]
        public string stringVBCFCPST
        {
            get
            {
                // The FCP-ST base is written only when both the FCP-ST percentage and the base are
                // positive. A negative value is treated like zero.
                if (this.pFCPST <= 0 || this.vBCFCPST <= 0)
                    return null;
                return this.vBCFCPST.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.vBCFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Tag de percentual do adicional
        /// Cardinalidade: Condicional (M)
        /// </summary>
        [XmlIgnore]
        public decimal pFCPST { get; set; }

        [XmlElement(ElementName = "pFCPST")]
        public string stringPFCPST
        {
            get
            {
                // pFCPST controls the whole FCP-ST trio: at zero or below, the percentage and the
                // value tags are both omitted.
                if (this.pFCPST <= 0)
                    return null;
                return this.pFCPST.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.pFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Tag de valor
        /// </summary>
        [XmlIgnore]
        public decimal vFCPST { get; set; }

        [XmlElement(ElementName = "vFCPST")]
        public string stringVFCPST
        {
            get
            {
                // This depends on pFCPST, not on vFCPST, so with a positive percentage a zero
                // value is still written as "0.00".
                if (this.pFCPST <= 0)
                    return null;
                return this.vFCPST.ToString("F2", CultureInfo.InvariantCulture);
            }
            set { this.vFCPST = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Alíquota aplicável de cálculo do crédito (Simples Nacional).
        /// </summary>
        [XmlIgnore]
        public decimal pCredSN
        {
            get;
            set;
        }

        [XmlElement(ElementName = "pCredSN")]
        public string stringPCredSN
        {
            // Always written, even at zero, as "0.00".
            get { return this.pCredSN.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.pCredSN = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        /// <summary>
        /// Valor crédito do ICMS que pode ser aproveitado nos termos do art. 23 da LC 123 (SIMPLES NACIONAL).
        /// </summary>
        [XmlIgnore]
        public decimal vCredICMSSN
        {
            get;
            set;
        }
        [XmlElement(ElementName = "vCredICMSSN")]
        public string stringVCredICMSSN
        {
            get { return this.vCredICMSSN.ToString("F2", CultureInfo.InvariantCulture); }
            set { this.vCredICMSSN = decimal.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }


        #endregion
    }
}
