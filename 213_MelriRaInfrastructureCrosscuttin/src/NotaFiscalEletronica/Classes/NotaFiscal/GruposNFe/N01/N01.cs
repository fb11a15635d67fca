/*
 * Defines the XML shapes of several ICMS groups for an invoice item: one keyed by a two-digit CST
 * and others keyed by a three-digit CSOSN. Each number is stored in a property that XmlSerializer
 * ignores, and it is exposed through a string twin carrying the real element name. When writing,
 * the string getter formats the value with the invariant culture and fixed decimals. When reading,
 * the string setter parses the element text back into the number. A getter that returns null makes
 * XmlSerializer leave the element out, which drops optional fields by zero value, by a sibling
 * field, or by the VersaoNotasTecnicas.GerarInformacaoNT2018005 call.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01
{
    using System.Xml.Serialization;
    using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;

    /// <summary>
    /// Group with a CST code plus base, rate and value fields for ICMS and its ST part; with no
    /// constructor, CST starts at 0 and is written as "00" until something sets it.
    /// </summary>
    public class ICMSPart {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "orig")]
        public int orig { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public int CST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CST")]
        public string stringCST
        {
            // XmlSerializer reads this getter when writing; CST itself never reaches the XML
            // because it is ignored.
            get
            {
                // Format "00" pads to at least two digits: CST 0 gives "00", 5 gives "05", 60
                // gives "60", and a value above 99 keeps all its digits, e.g. 101 gives "101".
                return CST.ToString("00");
            }
            set
            {
                // Leading zeros are dropped here and restored by the getter, so "05" becomes 5 and
                // is written back as "05"; an empty or non-numeric element throws FormatException.
                CST = int.Parse(value);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "modBC")]
        public int modBC { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vBC { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vBC")]
        public string stringVBC
        {
            // There is no zero check, so vBC is always emitted, as "0.00" when unset.
            get
            {
                // F2 with the invariant culture always uses a dot and exactly two decimals, with
                // no thousands separator: 1234.5 gives "1234.50" and 12.3456 gives "12.35".
                return vBC.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // AllowDecimalPoint alone accepts only digits and one dot, so "1234.50" parses but
                // a sign, surrounding spaces, a comma or an exponent throw FormatException.
                this.vBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pRedBC { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pRedBC")]
        public string stringPRedBC
        {
            get
            {
                // A zero value returns null so XmlSerializer omits pRedBC instead of writing
                // "0.0000"; any other value uses four decimals, e.g. 33.33333 becomes "33.3333".
                if (pRedBC == 0)
                    return null;
                else
                return pRedBC.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Because zero is never written, an incoming document without pRedBC never calls
                // this setter and pRedBC keeps its default of 0.
                pRedBC = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pICMS { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pICMS")]
        public string stringPICMS
        {
            get
            {
                // Written even when zero; 18 becomes "18.00".
                return pICMS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // The parsed decimal keeps the places given in the text, so "18.5" is stored as
                // 18.5 and written back as "18.50".
                this.pICMS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vICMS { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vICMS")]
        public string stringVICMS
        {
            get
            {
                // No zero check, so a zero vICMS still produces an element with "0.00".
                return vICMS.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.vICMS = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "modBCST")]
        public int modBCST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pMVAST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pMVAST")]
        public string stringPMVAST
        {
            get
            {
                // Unlike the pMVAST getters in ICMSSN201 and ICMSSN202, this one ignores modBCST,
                // so any nonzero pMVAST is written whatever the base mode.
                if (pMVAST == 0)
                    return null;
                else
                    return pMVAST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // The value is stored with all its places but serialized with two, so "40.1234" is
                // written back as "40.12".
                pMVAST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pRedBCST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pRedBCST")]
        public string stringPRedBCST
        {
            get
            {
                // Omitted at zero like pRedBC; a nonzero value uses four decimals, e.g. 10.5 gives
                // "10.5000".
                if (pRedBCST == 0)
                    return null;
                else
                    return pRedBCST.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // When the element is absent, this setter is not called and pRedBCST stays 0,
                // which keeps it absent on the next write.
                pRedBCST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vBCST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vBCST")]
        public string stringVBCST
        {
            get
            {
                // Always emitted, also at zero.
                return vBCST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.vBCST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pICMSST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pICMSST")]
        public string stringPICMSST
        {
            get
            {
                // Always emitted with two decimals, even when zero.
                return pICMSST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.pICMSST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vICMSST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vICMSST")]
        public string stringVICMSST
        {
            get
            {
                // Always emitted; no dependency on pICMSST or vBCST.
                return vICMSST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.vICMSST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pBCOp { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pBCOp")]
        public string stringPBCOp
        {
            get
            {
                // No zero check, so pBCOp is written as "0.00" even when never set.
                return pBCOp.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Uses the same sign-free invariant parse as the other decimal fields, so a
                // negative value in the XML throws.
                this.pBCOp = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "UFST")]
        public string UFST { get; set; }
    }

    /// <summary>
    /// Group with a fixed CSOSN and a credit rate and value; every decimal element in it is written
    /// unconditionally.
    /// </summary>
    public class ICMSSN101 {
        /// <summary>
        /// The public parameterless constructor lets XmlSerializer create instances; it presets the
        /// code, so a new object already writes CSOSN "101".
        /// </summary>
        public ICMSSN101() {
            // orig is 0 unless set; deserialization overwrites orig and CSOSN only when their
            // elements are present.
            orig = 0;
            CSOSN = 101;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "orig")]
        public int orig { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public int CSOSN { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CSOSN")]
        public string stringCSOSN
        {
            get
            {
                // Format "000" pads to three digits, so 101 is written "101" and 1 would be
                // written "001".
                return CSOSN.ToString("000");
            }
            set
            {
                // The parsed code is not checked against the class, so a CSOSN of "900" read into
                // this type replaces 101 without error.
                CSOSN = int.Parse(value);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pCredSN { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pCredSN")]
        public string stringPCredSN
        {
            get
            {
                // Written as "0.00" when no credit rate is set.
                return pCredSN.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // An empty element passes "" here and decimal.Parse throws FormatException.
                this.pCredSN = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vCredICMSSN { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vCredICMSSN")]
        public string stringVCredICMSSN
        {
            get
            {
                // Always written, with two decimals.
                return vCredICMSSN.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.vCredICMSSN = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }

    /// <summary>
    /// Carries only orig and CSOSN, so its XML holds just those two elements.
    /// </summary>
    public class ICMSSN102 {
        /// <summary>
        /// Presets CSOSN to 102 so a new instance needs no further setup to serialize.
        /// </summary>
        public ICMSSN102() {
            orig = 0;
            CSOSN = 102;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "orig")]
        public int orig { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public int CSOSN { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CSOSN")]
        public string stringCSOSN
        {
            get
            {
                // Same three-digit padding as the other CSOSN getters: 102 gives "102".
                return CSOSN.ToString("000");
            }
            set
            {
                // Any numeric text is accepted and replaces the preset 102.
                CSOSN = int.Parse(value);
            }
        }
    }

    /// <summary>
    /// Adds ST base, rate and value and the FCP ST trio to the credit fields; several getters read
    /// other members, so modBCST and pFCPST must hold their final values before serializing.
    /// </summary>
    public class ICMSSN201 {
        /// <summary>
        /// Presets CSOSN to 201; orig starts at 0.
        /// </summary>
        public ICMSSN201() {
            orig = 0;
            CSOSN = 201;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "orig")]
        public int orig { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public int CSOSN { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CSOSN")]
        public string stringCSOSN
        {
            get
            {
                // Written as three digits, e.g. "201".
                return CSOSN.ToString("000");
            }
            set
            {
                // Replaces the constructor's 201 with whatever the XML holds.
                CSOSN = int.Parse(value);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "modBCST")]
        public int modBCST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pMVAST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pMVAST")]
        public string stringPMVAST
        {
            get
            {
                // pMVAST is written only when it is nonzero and modBCST equals 4: modBCST 4 with
                // pMVAST 40 writes "40.00", while modBCST 0 with the same value omits the element;
                // the stored value is kept either way.
                if ((pMVAST == 0)||(this.modBCST != 4))
                    return null;
                else
                    return pMVAST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Parsing ignores modBCST, so a pMVAST read alongside a modBCST other than 4 is
                // stored but dropped on the next write.
                pMVAST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public double pRedBCST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pRedBCST")]
        public string stringPRedBCST
        {
            get
            {
                // pRedBCST is a double here, and !(x > 0) omits zero, negative values and NaN
                // alike; a positive value uses four decimals, so 12.5 becomes "12.5000".
                if (!(pRedBCST > 0))
                    return null;
                else
                    return pRedBCST.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Parsed as a double with invariant info; extra places are kept in memory but
                // written rounded to four, e.g. 12.34567 gives "12.3457".
                pRedBCST = double.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vBCST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vBCST")]
        public string stringVBCST
        {
            get
            {
                // Always emitted, also at zero.
                return vBCST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.vBCST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pICMSST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pICMSST")]
        public string stringPICMSST
        {
            get
            {
                // Unlike ICMSSN202, this group has no zero check here, so pICMSST is always
                // written.
                return pICMSST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.pICMSST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vICMSST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vICMSST")]
        public string stringVICMSST
        {
            get
            {
                // Always emitted with two decimals.
                return vICMSST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.vICMSST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

		        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public decimal vBCFCPST { get; set; }

		        /// <remarks/>
        [System.Xml.Serialization.XmlElement(ElementName = "vBCFCPST")]
        public string stringVBCFCPST
        {
            get
            {
				// Both values must be positive: pFCPST 2 with vBCFCPST 0 omits this element, while
				// pFCPST and vFCPST are still written.
				if (this.pFCPST > 0 && this.vBCFCPST > 0)
					return vBCFCPST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
            }
            set
            {
                // The setter ignores pFCPST, so the element order in incoming XML has no effect on
                // stored values; the gating only applies on output.
                this.vBCFCPST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        		        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public decimal pFCPST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(ElementName = "pFCPST")]
        public string stringPFCPST
        {
            get
            {
					// A positive pFCPST switches on the whole FCP ST trio; zero or a negative
					// value drops pFCPST, vFCPST and vBCFCPST together.
					if ( this.pFCPST > 0 )
						return pFCPST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
					else
						return null;
            }
            set
            {
                // Parsed without checking the other FCP fields.
                this.pFCPST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public decimal vFCPST { get; set; }

		        /// <remarks/>
        [System.Xml.Serialization.XmlElement(ElementName = "vFCPST")]
        public string stringVFCPST
        {
            get
            {
				// Only pFCPST is checked, so pFCPST 2 with vFCPST 0 still writes "0.00".
				if (this.pFCPST > 0)
					return vFCPST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
            }
            set
            {
                // Stored as read; it is written back only if pFCPST is positive.
                this.vFCPST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pCredSN { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pCredSN")]
        public string stringPCredSN
        {
            get
            {
                // The credit rate is always written, even at zero.
                return pCredSN.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.pCredSN = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vCredICMSSN { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vCredICMSSN")]
        public string stringVCredICMSSN
        {
            get
            {
                // Always written; no link to pCredSN.
                return vCredICMSSN.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Same invariant parse as the other fields; a comma decimal separator throws
                // FormatException.
                this.vCredICMSSN = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }

    /// <summary>
    /// Has the same ST and FCP ST layout as ICMSSN201 but no credit fields; here pRedBCST is a
    /// decimal and pICMSST is omitted at zero.
    /// </summary>
    public class ICMSSN202 {
        /// <summary>
        /// Presets CSOSN to 202 and orig to 0 for new instances.
        /// </summary>
        public ICMSSN202() {
            orig = 0;
            CSOSN = 202;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "orig")]
        public int orig { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public int CSOSN { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CSOSN")]
        public string stringCSOSN
        {
            get
            {
                // Written as "202" unless the code was changed.
                return CSOSN.ToString("000");
            }
            set
            {
                // Any numeric text replaces the preset code.
                CSOSN = int.Parse(value);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "modBCST")]
        public int modBCST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pMVAST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pMVAST")]
        public string stringPMVAST
        {
            get
            {
                // Uses the same rule as ICMSSN201: the value must be nonzero and modBCST must be
                // 4, otherwise the element is left out.
                if ((pMVAST == 0) || (this.modBCST != 4))
                    return null;
                else
                    return pMVAST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Stored whatever modBCST is; only output is gated.
                pMVAST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pRedBCST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pRedBCST")]
        public string stringPRedBCST
        {
            get
            {
                // This is a decimal comparison with zero only, so a negative pRedBCST is written
                // with four decimals here instead of being omitted as in ICMSSN201.
                if (pRedBCST == 0)
                    return null;
                else
                    return pRedBCST.ToString("F4", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Parsed as decimal, unlike the double used by ICMSSN201.
                pRedBCST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vBCST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vBCST")]
        public string stringVBCST
        {
            get
            {
                // Always emitted, also at zero.
                return vBCST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.vBCST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pICMSST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pICMSST")]
        public string stringPICMSST
        {
            get
            {
                // A zero value drops pICMSST, while vICMSST is still written as "0.00".
                if (pICMSST == 0)
                    return null;
                else
                    return pICMSST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // When pICMSST is absent from the XML, this setter is skipped and the value stays
                // 0.
                pICMSST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vICMSST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vICMSST")]
        public string stringVICMSST
        {
            get
            {
                // Always emitted with two decimals.
                return vICMSST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.vICMSST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

		        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public decimal vBCFCPST { get; set; }

		        /// <remarks/>
        [System.Xml.Serialization.XmlElement(ElementName = "vBCFCPST")]
        public string stringVBCFCPST
        {
            get
            {
				// Same double condition as in ICMSSN201: a zero base or a non-positive pFCPST
				// omits the element.
				if (this.pFCPST > 0 && this.vBCFCPST > 0)
					return vBCFCPST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
            }
            set
            {
                // Parsing does not depend on pFCPST.
                this.vBCFCPST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        		        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public decimal pFCPST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(ElementName = "pFCPST")]
        public string stringPFCPST
        {
            get
            {
					// A positive pFCPST gates all three FCP ST elements of this group.
					if ( this.pFCPST > 0 )
						return pFCPST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
					else
						return null;
            }
            set
            {
                // Read independently of the other FCP fields.
                this.pFCPST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public decimal vFCPST { get; set; }

		        /// <remarks/>
        [System.Xml.Serialization.XmlElement(ElementName = "vFCPST")]
        public string stringVFCPST
        {
            get
            {
				// Written whenever pFCPST is positive, even if vFCPST is zero.
				if (this.pFCPST > 0)
					return vFCPST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
            }
            set
            {
                // Stored as read and written back only while pFCPST is positive.
                this.vFCPST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }

    /// <summary>
    /// Group with CSOSN 500 where output is gated per set: four fields by
    /// VersaoNotasTecnicas.GerarInformacaoNT2018005, three by pFCPSTRet and four by pICMSEfet,
    /// while orig and CSOSN are always written.
    /// </summary>
    public class ICMSSN500 {
		/// <summary>
		/// Presets CSOSN to 500; every gated decimal starts at 0.
		/// </summary>
		public ICMSSN500()
		{
			orig = 0;
			CSOSN = 500;
		}

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "orig")]
        public int orig { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public int CSOSN { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "CSOSN")]
        public string stringCSOSN
        {
            get
            {
                // Written as "500" unless the code was changed.
                return CSOSN.ToString("000");
            }
            set
            {
                // Replaces the preset code with the parsed element text.
                CSOSN = int.Parse(value);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vBCSTRet { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vBCSTRet")]
        public string stringVBCSTRet
        {
            get
            {
                // The call runs on every serialization, so its result at write time, not when the
                // value was set, decides whether vBCSTRet appears; false omits the element, and
                // true writes it even at zero.
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005())
                    return null;
                return vBCSTRet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                // Parsing is not gated, so an incoming vBCSTRet is stored whatever
                // GerarInformacaoNT2018005 returns.
                this.vBCSTRet = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pST { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pST")]
        public string stringPST
        {
            get
            {
                // Uses the same gate as vBCSTRet, so for one result of the call the four gated
                // fields appear or vanish together.
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005())
                    return null;

                // A value of zero is written as "0.00" once the gate is open.
                return pST.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.pST = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vICMSSubstituto { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vICMSSubstituto")]
        public string stringVICMSSubstituto
        {
            get
            {
                // Gated by the same call, with no zero check of its own.
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005())
                    return null;
                return vICMSSubstituto.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.vICMSSubstituto = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vICMSSTRet { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vICMSSTRet")]
        public string stringVICMSSTRet
        {
            get
            {
                // This is the last of the four fields gated by the call; it is also written at
                // zero when the gate is open.
                if (!VersaoNotasTecnicas.GerarInformacaoNT2018005())
                    return null;
                return vICMSSTRet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.vICMSSTRet = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
		
		        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public decimal vBCFCPSTRet { get; set; }

		        /// <remarks/>
        [System.Xml.Serialization.XmlElement(ElementName = "vBCFCPSTRet")]
        public string stringVBCFCPSTRet
        {
            get
            {
				// Unlike vBCFCPST in ICMSSN201 and ICMSSN202, only pFCPSTRet is checked, so a zero
				// base is written as "0.00" when pFCPSTRet is positive.
				if ( this.pFCPSTRet > 0 )
					return vBCFCPSTRet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
                else
                    return null;
            }
            set
            {
                this.vBCFCPSTRet = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        		        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public decimal pFCPSTRet { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElement(ElementName = "pFCPSTRet")]
        public string stringPFCPSTRet
        {
            get
            {
					// A positive pFCPSTRet switches on all three FCP ST retention elements; zero
					// drops them together.
					if ( this.pFCPSTRet > 0 )
						return pFCPSTRet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
					else
						return null;
            }
            set
            {
                this.pFCPSTRet = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnore]
        public decimal vFCPSTRet { get; set; }

		        /// <remarks/>
        [System.Xml.Serialization.XmlElement(ElementName = "vFCPSTRet")]
        public string stringVFCPSTRet
        {
            get
            {
				// Written whenever pFCPSTRet is positive, even if vFCPSTRet is zero.
				if (this.pFCPSTRet > 0)
					return vFCPSTRet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
            }
            set
            {
                this.vFCPSTRet = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pRedBCEfet { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pRedBCEfet")]
        public string stringPRedBCEfet
        {
            get
            {
				// The check is on pICMSEfet, not on this value: pICMSEfet 12 with pRedBCEfet 0
				// writes "0.00", and pICMSEfet 0 drops the element even when pRedBCEfet is 20; it
				// uses F2, not the F4 of the other reduction fields here.
				if (this.pICMSEfet > 0)
					return pRedBCEfet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
            }
            set
            {
                this.pRedBCEfet = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vBCEfet { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vBCEfet")]
        public string stringVBCEfet
        {
			get
	        {
				// Needs both vBCEfet and pICMSEfet positive, so a zero base is omitted even when
				// the rate is set.
				if (this.vBCEfet > 0 && this.pICMSEfet > 0)
					return vBCEfet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
	        }
	        set
	        {
                this.vBCEfet = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
	        }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal pICMSEfet { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "pICMSEfet")]
        public string stringPICMSEfet
        {
            get
            {
				// A positive pICMSEfet is the switch for all four effective-value elements; zero
				// or a negative value drops them together.
				if (this.pICMSEfet > 0)
					return pICMSEfet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
            }
            set
            {
                this.pICMSEfet = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute]
        public decimal vICMSEfet { get; set; }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(ElementName = "vICMSEfet")]
        public string stringVICMSEfet
        {
            get
            {
				// Written whenever pICMSEfet is positive, even if vICMSEfet is zero.
				if (this.pICMSEfet > 0)
					return vICMSEfet.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
				else
					return null;
            }
            set
            {
                // As with every setter here, an empty element such as <vICMSEfet/> passes an empty
                // string and decimal.Parse throws FormatException.
                this.vICMSEfet = decimal.Parse(value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.NumberFormatInfo.InvariantInfo);
            }
        }
    }
}
