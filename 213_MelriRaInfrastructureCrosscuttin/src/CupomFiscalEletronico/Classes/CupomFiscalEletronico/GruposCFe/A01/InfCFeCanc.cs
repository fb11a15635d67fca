/*
 * Holds the info group of a cancellation coupon for XML serialization, following InfCFe's pattern
 * of XmlIgnore typed values behind string twins. Emission date and time are kept as DateTime, with
 * DateTime.MinValue meaning absent. They are written as yyyyMMdd and HHmmss, and read back through
 * Formatos.FormatarDataSat. The versioned constructor only creates Emit from the version and MFE
 * flag. The total group is a TotalCanc rather than the sale Total, and the constructor leaves Ide,
 * Dest and Total at their initializers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.B01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.C01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.E01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.W01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Z01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Functions;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.A01
{
    public class InfCfeCanc
    {
        public InfCfeCanc()
        {
        }

        public InfCfeCanc(VersaoLayoutXml versao, bool isMfe)
        {
            Emit = new Emit(versao, isMfe);
        }

        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string StringVersao
        {
            get
            {
                // Non-positive versions give null, so the attribute is omitted.
                return !(Versao > 0)
                    ? null
                    : Versao.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                // Parsed without a sign allowance, so a negative or null value throws.
                Versao = double.Parse(value, NumberStyles.AllowDecimalPoint,
                    NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlAttribute(AttributeName = "Id")]
        public string Id { get; set; }

        [XmlAttribute(AttributeName = "chCanc")]
        public string ChCanc { get; set; }

        [XmlElement(ElementName = "ide")]
        public Ide Ide { get; set; } = new Ide();

        [XmlIgnore]
        public DateTime dEmi { get; set; }

        [XmlElement(ElementName = "dEmi")]
        public string stringDEmi
        {
            get
            {
                // MinValue is the unassigned default, so an unset date is omitted instead of being
                // written as year 1.
                if (dEmi == DateTime.MinValue)
                {
                    return null;
                }

                // Only the calendar date is written, eight digits in year, month, day order.
                return dEmi.ToString("yyyyMMdd");
            }
            set
            {
                dEmi = Formatos.FormatarDataSat(value);
            }
        }

        [XmlIgnore]
        public DateTime hEmi { get; set; }

        [XmlElement(ElementName = "hEmi")]
        public string stringHEmi
        {
            get
            {
                // As with the date, MinValue means unset. A time of exactly midnight on day 1/1/1
                // is also treated as absent.
                if (hEmi == DateTime.MinValue)
                {
                    return null;
                }

                // Only the time of day is written, e.g. 14:05:09 becomes "140509".
                return hEmi.ToString("HHmmss");
            }
            set
            {
                hEmi = Formatos.FormatarDataSat(value);
            }
        }

        [XmlElement(ElementName = "emit")]
        public Emit Emit { get; set; }

        [XmlElement(ElementName = "dest")]
        public Dest Dest { get; set; } = new Dest();

        [XmlElement(ElementName = "total")]
        public TotalCanc Total { get; set; } = new TotalCanc();

        [XmlElement(ElementName = "infAdic")]
        public InfAdic InfAdic { get; set; }

        [XmlElement(ElementName = "obsFisco")]
        public List<ObsFisco> ObsFisco { get; set; }
    }
}
