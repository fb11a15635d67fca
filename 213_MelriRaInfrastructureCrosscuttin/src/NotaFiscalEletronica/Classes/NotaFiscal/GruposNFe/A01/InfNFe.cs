/*
 * Maps the infNFe XML element to an object graph for XmlSerializer. Each child group is a public
 * property tied to an element name. Values that need a fixed text form are marked XmlIgnore and
 * exposed through string wrapper properties. Reading stringId builds the access key from Ide and
 * Emit when Id is blank, and as a side effect writes cNF and cDV back into Ide. Ide and Emit must
 * therefore be set before serialization. InfIntermed and objInfRespTec return null under certain
 * conditions, and the serializer then leaves those elements out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.C01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.D01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.E01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.F01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.G01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.G50;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YB01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Z01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZA01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZB01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZD01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZF01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.A01
{
    public class InfNFe
    {
        #region Construtores

        /// <summary>
        /// Sets the layout version to 4.00 so that a new instance writes versao="4.00" unless it is
        /// changed.
        /// </summary>
        public InfNFe()
        {
            Versao = 4.00;
        }

        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// Backing field kept apart from the property because the InfIntermed getter can hide a
        /// stored value without clearing it.
        /// </summary>
        private YB01.InfIntermed _infIntermed;

        [XmlIgnore]
        public double Versao { get; set; }

        [XmlAttribute(AttributeName = "versao")]
        public string StringVersao
        {
            // "F2" with the invariant culture always gives two decimals and a dot, whatever the
            // thread culture; 4.0 becomes "4.00".
            get { return Versao.ToString("F2", CultureInfo.InvariantCulture); }
            // AllowDecimalPoint accepts only digits and a dot, so a sign or a thousands separator
            // makes Parse throw.
            set { Versao = Double.Parse(value, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo); }
        }

        [XmlIgnore]
        public string Id { get; set; }

        [XmlAttribute(AttributeName = "Id")]
        public string stringId
        {
            get
            {
                // A blank Id triggers generation from Ide and Emit; if either is null this branch
                // throws NullReferenceException.
                if (string.IsNullOrWhiteSpace(Id))
                {
                    // cNF is recomputed from nNF on every read of this branch, which replaces any
                    // cNF set earlier.
                    Ide.cNF = FormatoNumerico.FormatarNumericoNumero(Ide.nNF);

                    // The key is built in this order: UF code, yyMM of the emission date, emitter
                    // CNPJ, model, series padded to 3 digits, number padded to 9 digits, emission
                    // type, cNF. For example, serie 1 becomes "001" and nNF 123 becomes
                    // "000000123".
                    var strId = Ide.cUF.ToString(CultureInfo.InvariantCulture) + Ide.dhEmi.ToString("yyMM") + Emit.CNPJ
                                + Ide.mod + Ide.serie.ToString("000") + Ide.nNF.ToString("000000000") + Ide.tpEmis
                                + Ide.cNF;
                    // The check digit is computed over the whole string built so far, stored in
                    // Ide.cDV, and only then appended.
                    Ide.cDV = FormatoNumerico.FormatarNumericoDigitoVerificador(strId);
                    strId += Ide.cDV;
                    // Both branches pass the key through ExtrairChaveDfe and prefix "NFe", so the
                    // attribute has the same shape whether it is generated or supplied.
                    return "NFe" + strId.ExtrairChaveDfe();
                }

                return "NFe" + Id.ExtrairChaveDfe();
            }
            // The setter stores the raw value, so after deserialization the getter takes the
            // supplied-Id branch and does not touch Ide.
            set { Id = value; }
        }

        [XmlElement(ElementName = "ide")]
        public Ide Ide { get; set; }

        [XmlElement(ElementName = "emit")]
        public Emit Emit { get; set; }

        [XmlElement(ElementName = "avulsa")]
        public Avulsa Avulsa { get; set; }

        [XmlElement(ElementName = "dest")]
        public Dest Dest { get; set; }

        [XmlElement(ElementName = "retirada")]
        public Retirada Retirada { get; set; }

        [XmlElement(ElementName = "entrega")]
        public Entrega Entrega { get; set; }

        /// <summary>
        /// Each list item becomes one repeated element with no wrapper element; a null list writes
        /// nothing.
        /// </summary>
        [XmlElement(ElementName = "autXML")]
        public List<AutXml> autXML { get; set; }

        [XmlElement(ElementName = "det")]
        public List<Det> Det { get; set; }

        [XmlElement(ElementName = "total")]
        public Total Total { get; set; }

        [XmlElement(ElementName = "transp")]
        public Transp Transp { get; set; }

        [XmlElement(ElementName = "cobr")]
        public Cobr Cobr { get; set; }

        [XmlElement(ElementName = "pag")]
        public List<Pag> Pag { get; set; }

        [XmlElement(ElementName = "infIntermed")]
        public InfIntermed InfIntermed
        {
            // Returns null whenever Ide.indIntermed is null, so infIntermed is left out even if it
            // has been set. Ide must be non-null for this check.
            get { return Ide.indIntermed == null ? null : _infIntermed; }
            set { _infIntermed = value; }
        }

        [XmlElement(ElementName = "infAdic")]
        public InfAdic InfAdic { get; set; }

        [XmlElement(ElementName = "exporta")]
        public Exporta Exporta { get; set; }

        [XmlElement(ElementName = "compra")]
        public Compra Compra { get; set; }

        /// <summary>
        /// Holds the responsible-technician data itself; objInfRespTec is the conditional view that
        /// the serializer actually writes.
        /// </summary>
        [XmlIgnore]
        public InfRespTec InfRespTec { get; set; }

        [XmlElement(ElementName = "infRespTec")]
        public InfRespTec objInfRespTec
        {
            get
            {
                // The group is written only when it is present, has a CNPJ (Valido), and both
                // VersaoNotasTecnicas checks return true. Short-circuiting means those checks are
                // not called when InfRespTec is null.
                return (InfRespTec != null && InfRespTec.Valido == true &&
                        VersaoNotasTecnicas.GerarInformacaoNT2018005() &&
                        VersaoNotasTecnicas.PodeGerarInformacoesResponsavelTecnico()
                    ? InfRespTec
                    : null);
            }
            // Assigns directly, so a deserialized group is kept regardless of the getter's
            // conditions.
            set { InfRespTec = value; }
        }

        [XmlElement(ElementName = "agropecuario")]
        public Agropecuario Agropecuario { get; set; }
        #endregion Propriedades
    }
}
