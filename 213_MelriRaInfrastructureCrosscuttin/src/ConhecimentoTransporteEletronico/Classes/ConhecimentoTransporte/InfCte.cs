/*
 * Models the infCte group: the identification, the parties, the values, the taxes, the normal or
 * complement data, the authorised readers and the technical contact. The Com methods set one group
 * each on the same instance and return it. The Id attribute is derived lazily: the first read of
 * stringId without a given Id builds the access key from Ide and Emit, stores it, and writes cCT
 * and cDV back into Ide. For that reason Ide, with its number, series, model, date and type, and
 * Emit must be complete before anything reads stringId. That includes serialization.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.AutorizacaoXml;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Complemento;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Destinatario;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Emitente;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Expedidor;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Impostos;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeComplemento;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InfCTeNormal;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.InformacaoResponsavelTecnico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Recebedor;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Remetente;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte.Valores;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte
{
    /// <summary>
    /// Information of a CT-e: the parties of the transport besides the groups the CT-e OS also
    /// has. Its Id is the access key, computed as the CT-e OS computes it the first time it is read
    /// unless one was given.
    /// </summary>
    public class InfCte : AtributoVersao
    {
        public InfCte()
        {
            // Version 4.0, matching the CTe root.
            Versao = 4.0;
        }

        /// <summary>
        /// Holds the key without prefix, either set through stringId or computed on the first read.
        /// Once it is non-blank it is never recomputed, so later changes to Ide do not alter it.
        /// </summary>
        [XmlIgnore] public string Id { get; set; }

        [XmlAttribute(AttributeName = "Id")]
        public string stringId
        {
            get
            {
                // A null Ide or Emit throws here, because the key needs both.
                if (string.IsNullOrWhiteSpace(Id))
                {
                    // cCT is derived from NumeroCt by FormatarNumericoNumero and stored in Ide, so
                    // the ide element serializes the same value the key uses.
                    Ide.cCT = FormatoNumerico.FormatarNumericoNumero(Ide.NumeroCt);

                    // The key concatenates, in order, the state code in invariant digits, the yyMM
                    // of emission, the emitter's CNPJ, the model, the series padded to three
                    // digits, the number padded to nine, the emission type and cCT. For example,
                    // series 1 and number 123 give 001 and 000000123.
                    var codigo = Ide.CodigoUf.ToString(CultureInfo.InvariantCulture) +
                                 Ide.DataHoraEmissao.ToString("yyMM") +
                                 Emit.Cnpj +
                                 Ide.Modelo +
                                 HelperInteger.ToStringLeftZero(Ide.Serie, 3) +
                                 Ide.NumeroCt.ToString("000000000") +
                                 Ide.TipoEmissao +
                                 Ide.cCT;

                    // The check digit is computed over the concatenation above and stored in
                    // Ide.cDV, then appended to form the full key.
                    Ide.cDV = FormatoNumerico.FormatarNumericoDigitoVerificador(codigo);

                    // The key is kept once made, so that every later reading (the QR code, the
                    // file names, the signature) sees the same random code.
                    Id = codigo + Ide.cDV;
                }

                // Both computed and given keys are passed through ExtrairChaveDfe and prefixed
                // with CTe.
                return "CTe" + HelperString.ExtrairChaveDfe(Id);
            }
            // Setting the attribute, as deserialization does, stores the text as Id, so no key is
            // computed for it.
            set { Id = value; }
        }

        [XmlElement(ElementName = "ide")] public Ide Ide { get; set; }

        [XmlElement(ElementName = "compl")] public Compl Compl { get; set; }

        [XmlElement(ElementName = "emit")] public Emit Emit { get; set; }

        [XmlElement(ElementName = "rem")] public Rem Rem { get; set; }

        [XmlElement(ElementName = "exped")] public Exped Exped { get; set; }

        [XmlElement(ElementName = "receb")] public Receb Receb { get; set; }

        [XmlElement(ElementName = "dest")] public Dest Dest { get; set; }

        [XmlElement(ElementName = "vPrest")] public VPrest VPrest { get; set; }

        [XmlElement(ElementName = "imp")] public Imp Imp { get; set; }

        [XmlElement(ElementName = "infCTeNorm")] public InfCTeNorm InfCTeNorm { get; set; }

        [XmlElement(ElementName = "infCteComp")] public InfCteComp InfCteComp { get; set; }

        /// <summary>
        /// Written as repeated autXML elements with no wrapper; a null list writes none.
        /// </summary>
        [XmlElement("autXML")] public List<AutXML> AutXML { get; set; }

        [XmlElement(ElementName = "infRespTec")] public InfRespTec InfRespTec { get; set; }

        public static InfCte Criar()
        {
            return new InfCte();
        }

        public InfCte ComIde(Ide ide)
        {
            Ide = ide;
            return this;
        }

        public InfCte ComCompl(Compl compl)
        {
            Compl = compl;
            return this;
        }

        public InfCte ComEmit(Emit emit)
        {
            Emit = emit;
            return this;
        }

        public InfCte ComRem(Rem rem)
        {
            Rem = rem;
            return this;
        }

        public InfCte ComExped(Exped exped)
        {
            Exped = exped;
            return this;
        }

        public InfCte ComReceb(Receb receb)
        {
            Receb = receb;
            return this;
        }

        public InfCte ComDest(Dest dest)
        {
            Dest = dest;
            return this;
        }

        public InfCte ComVPrest(VPrest vPrest)
        {
            VPrest = vPrest;
            return this;
        }

        public InfCte ComImp(Imp imp)
        {
            Imp = imp;
            return this;
        }

        public InfCte ComInfCTeNorm(InfCTeNorm infCTeNorm)
        {
            InfCTeNorm = infCTeNorm;
            return this;
        }

        public InfCte ComInfCteComp(InfCteComp infCteComp)
        {
            InfCteComp = infCteComp;
            return this;
        }

        public InfCte ComAutXML(List<AutXML> autXML)
        {
            AutXML = autXML;
            return this;
        }

        public InfCte ComInfRestTec(InfRespTec infRespTec)
        {
            InfRespTec = infRespTec;
            return this;
        }
    }
}
