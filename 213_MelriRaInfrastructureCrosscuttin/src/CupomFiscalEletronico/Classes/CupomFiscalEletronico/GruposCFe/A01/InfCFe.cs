/*
 * Holds the root info group of a sale coupon for XML serialization. Numeric values sit in
 * XmlIgnore properties and reach the serializer through string twins formatted with the invariant
 * culture. The constructor's layout version drives the versaoDadosEnt value and is passed, with
 * the MFE flag, to a new Emit. The parameterless constructor leaves Emit null and _versao at the
 * enum default. AdicionarDet keeps the total's vCFeLei12741 in step with the items, so adding to
 * Det directly skips that recalculation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.B01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.C01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.E01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.G01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.H01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.W01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.WA01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Z01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.A01
{
    [Serializable]
    public class InfCFe
    {
        /// <summary>
        /// Set only by the versioned constructor and read only by VersaoDadosEnt.
        /// </summary>
        private readonly VersaoLayoutXml _versao;

        public InfCFe()
        {
        }

        public InfCFe(VersaoLayoutXml versao, bool isMfe)
        {
            _versao = versao;
            Emit = new Emit(versao, isMfe);
        }

        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string StringVersao
        {
            get
            {
                // Zero or negative yields null, so the serializer leaves out the versao attribute.
                // Otherwise the value is written with two decimals, e.g. 0.07 becomes "0.07".
                return !(Versao > 0)
                    ? null
                    : Versao.ToString("F2", CultureInfo.InvariantCulture);
            }
            set
            {
                // AllowDecimalPoint alone does not allow a sign, so text such as "-1" throws
                // FormatException, and null throws ArgumentNullException.
                Versao = double.Parse(value, NumberStyles.AllowDecimalPoint,
                    NumberFormatInfo.InvariantInfo);
            }
        }

        [XmlIgnore]
        public double VersaoDadosEnt
        {
            get
            {
                // Any version other than the three listed falls back to 0.06.
                switch (_versao)
                {
                    case VersaoLayoutXml.ZeroZeroSete:
                        return 0.07;
                    case VersaoLayoutXml.ZeroZeroOito:
                        return 0.08;
                    case VersaoLayoutXml.ZeroZeroNove:
                        return 0.09;
                    default:
                        return 0.06;
                }
            }
        }

        [XmlAttribute(AttributeName = "versaoDadosEnt")]
        public string StringVersaoDadosEnt
        {
            get
            {
                // Always written with two decimals, e.g. ZeroZeroOito gives "0.08".
                return VersaoDadosEnt.ToString("F2", CultureInfo.InvariantCulture);
            }
            // XmlSerializer only writes read/write properties, so this setter must exist. Values
            // read back are discarded because the number always derives from _versao.
            set { }
        }

        [XmlAttribute(AttributeName = "VersaoSB")]
        public string VersaoSB { get; set; }

        [XmlAttribute(AttributeName = "Id")]
        public string Id { get; set; }

        [XmlElement(ElementName = "ide")]
        public Ide Ide { get; set; } = new Ide();

        [XmlElement(ElementName = "emit")]
        public Emit Emit { get; set; }

        [XmlElement(ElementName = "dest")]
        public Dest Dest { get; set; } = new Dest();

        [XmlElement(ElementName = "entrega")]
        public Entrega Entrega { get; set; }

        [XmlElement(ElementName = "det")]
        public List<Det> Det { get; set; } = new List<Det>();

        [XmlElement(ElementName = "total")]
        public Total Total { get; set; } = new Total();

        [XmlElement(ElementName = "infAdic")]
        public InfAdic InfAdic { get; set; }

        [XmlElement(ElementName = "pgto")]
        public Pgto Pgto { get; set; } = new Pgto();

        [XmlElement(ElementName = "obsFisco")]
        public List<ObsFisco> ObsFisco { get; set; }

        /// <summary>
        /// A null array returns without change. The Sum runs over the whole list, so after each
        /// call the total reflects every item, not just the new ones. An element whose Imposto is
        /// null makes the Sum throw.
        /// </summary>
        public void AdicionarDet(params Det[] det)
        {
            if (det == null)
            {
                return;
            }

            Det.AddRange(det);
            Total.vCFeLei12741 = Det.Sum(x => x.Imposto.vItem12741);
        }
    }
}
