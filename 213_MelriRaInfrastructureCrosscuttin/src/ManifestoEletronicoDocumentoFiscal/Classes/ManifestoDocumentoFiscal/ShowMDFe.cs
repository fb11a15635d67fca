/*
 * Models the MDF-e XML tree for XmlSerializer. MDFeProc wraps a manifest and its protocol under
 * mdfeProc, and MDFe holds infMDFe, the supplementary QR code block and the XML signature. InfMDFe
 * holds the manifest sections and derives its Id attribute, the access key, from Ide and Emit when
 * no Id was set, writing cMDF and cDV back into Ide as it does so. CriarInfMdfeSupl reads that key
 * to build the QR code address, so Ide and Emit must be filled before it, serialization or
 * ChaveAcesso is used.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.AutorizacaoXml;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Emitente;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.IdentificacaoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.InformacaoAdicional;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.InformacaoResponsavelTecnico;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Lacres;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.ProdutoPredominante;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.SeguroCarga;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Total;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal
{
    /// <summary>
    /// Pairs the MDFe with its protMDFe. Unlike MDFe, its Com* methods return a copy made by Build.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe", ElementName = "mdfeProc")]
    public class MDFeProc : AtributoVersao
    {
        public MDFeProc()
        {

        }

        private MDFeProc(MDFe mdfe, ProtMDFe protMdfe)
        {
            MDFe = mdfe;
            this.protMDFe = protMdfe;
        }

        [XmlElement(ElementName = "MDFe")]
        public MDFe MDFe { get; set; }

        [XmlElement(ElementName = "protMDFe")]
        public ProtMDFe protMDFe { get; set; }

        protected MDFeProc Build()
        {
            return new MDFeProc(MDFe, this.protMDFe);
        }

        /// <summary>
        /// Both file names run the key through HelperString.ExtrairChaveDfe and add a suffix:
        /// -procMDFe.xml here and -den.xml in the next method.
        /// </summary>
        public string ObterNomeDoArquivo(string chaveMDFe)
        {
            return string.Format("{0}-procMDFe.xml", HelperString.ExtrairChaveDfe(chaveMDFe));
        }
        public string ObterNomeDoArquivoDenegado(string chaveNfe)
        {
            return string.Format("{0}-den.xml", HelperString.ExtrairChaveDfe(chaveNfe));
        }

        public static MDFeProc Criar()
        {
            return new MDFeProc();
        }

        public MDFeProc ComMDFe(MDFe mdfe)
        {
            MDFe = mdfe;
            return Build();
        }

        public MDFeProc ComprotMDFe(ProtMDFe protMdfe)
        {
            this.protMDFe = protMdfe;
            return Build();
        }
    }

    public class InfMDFe : AtributoVersao
    {
        public InfMDFe()
        {
            // The version is fixed here, and the copying constructor chains to this one, so every
            // Build copy also gets 3.00.
            Versao = 3.00;
        }

        private InfMDFe(Identificacao.Ide ide, Emit emit, InfModal infmodal,
            InfDoc infdoc, List<Seg> seg, Tot total, List<Lacre> lacres,
            List<AutXML> autxml, InfAdic infadic, InfRespTec infRespTec, ProdPred prodPred)
            : this()
        {
            Ide = ide;
            Emit = emit;
            InfModal = infmodal;
            InfDoc = infdoc;
            Seg = seg;
            Total = total;
            Lacres = lacres;
            AutXML = autxml;
            InfAdic = infadic;
            InfRespTec = infRespTec;
            ProdPred = prodPred;
        }

        protected InfMDFe Build()
        {
            return new InfMDFe(Ide, Emit, InfModal, InfDoc, Seg, Total, Lacres, AutXML, InfAdic, InfRespTec, ProdPred);
        }

        /// <summary>
        /// Raw key set from outside. It is not serialized itself; stringId reads and writes it.
        /// </summary>
        [XmlIgnore]
        public string Id { get; set; }

        [XmlAttribute(AttributeName = "Id")]
        public string stringId
        {
            get
            {
                // When there is no Id, the key is computed on every read and never stored in Id,
                // so each read also overwrites Ide.cMDF and Ide.cDV.
                if (string.IsNullOrWhiteSpace(Id))
                {
                    // Preciso que todos estejam preenchidos com zeros a esquerda.
                    Ide.cMDF = FormatoNumerico.FormatarNumericoNumero(Ide.NumeroMDF);
                    // Uses the CNPJ when present and the CPF otherwise. Either one is left-padded
                    // with '0' to 14 characters, so an 11-digit CPF gets three leading zeros.
                    var cnpjCpfparafazerachave = HelperObject.IsNotNull(Emit.Cnpj) ? Emit.Cnpj : Emit.Cpf;
                    // Builds the key without its check digit, in this order: UF code, emission
                    // year and month as yyMM, the 14-character document, Modelo, Serie as 3 digits
                    // (1 becomes 001), NumeroMDF as 9 digits (123 becomes 000000123), TipoEmissao
                    // and cMDF.
                    var chaveSemDv = Ide.CodigoUf.ToString(CultureInfo.InvariantCulture) +
                        Ide.DataHoraEmissao.ToString("yyMM") +
                        HelperString.PreencherComCaractere(cnpjCpfparafazerachave, Enum.Direcao.Esquerda, 14, '0') +
                                Ide.Modelo +
                        HelperInteger.ToStringLeftZero(Ide.Serie, 3) +
                                   Ide.NumeroMDF.ToString("000000000") +
                                   Ide.TipoEmissao +
                                   Ide.cMDF;

                    // The check digit is computed from the key built so far and stored in Ide
                    // before it is appended.
                    Ide.cDV = FormatoNumerico.FormatarNumericoDigitoVerificador(chaveSemDv);

                    chaveSemDv += Ide.cDV;

                    return "MDFe" + HelperString.ExtrairChaveDfe(chaveSemDv);
                }
                // A supplied Id goes through the same extraction, so both branches put the MDFe
                // prefix in front of the key.
                return "MDFe" + HelperString.ExtrairChaveDfe(Id);
            }

            set
            {
                Id = value;
            }
        }

        /// <summary>
        /// Extracts the key from stringId again, so reading it triggers the same computation and
        /// the same writes to Ide.
        /// </summary>
        [XmlIgnore]
        public string ChaveAcesso
        {
            get
            {
                return HelperString.ExtrairChaveDfe(stringId);
            }
        }
        /// <summary>
        /// XmlSerializer writes these elements in the order the properties are declared (ide, emit,
        /// infModal, infDoc, seg, prodPred, tot, lacres, autXML, infAdic, infRespTec), not in the
        /// constructor's argument order, so moving a property changes the XML.
        /// </summary>
        [XmlElement(ElementName = "ide")]
        public Identificacao.Ide Ide { get; set; }
        [XmlElement(ElementName = "emit")]
        public Emit Emit { get; set; }
        [XmlElement(ElementName = "infModal")]
        public InfModal InfModal { get; set; }
        [XmlElement(ElementName = "infDoc")]
        public InfDoc InfDoc { get; set; }
        /// <summary>
        /// XmlElement on a list writes one seg element per item with no wrapper element, and Lacres
        /// and AutXML work the same way.
        /// </summary>
        [XmlElement(ElementName = "seg")]
        public List<Seg> Seg { get; set; }
        [XmlElement(ElementName = "prodPred")]
        public ProdPred ProdPred { get; set; }
        [XmlElement(ElementName = "tot")]
        public Tot Total { get; set; }
        [XmlElement(ElementName = "lacres")]
        public List<Lacre> Lacres { get; set; }
        [XmlElement(ElementName = "autXML")]
        public List<AutXML> AutXML { get; set; }
        [XmlElement(ElementName = "infAdic")]
        public InfAdic InfAdic { get; set; }
        [XmlElement(ElementName = "infRespTec")]
        public InfRespTec InfRespTec { get; set; }

        public static InfMDFe Criar()
        {
            return new InfMDFe();
        }

        public InfMDFe ComIde(Identificacao.Ide ide)
        {
            Ide = ide;
            return Build();
        }

        public InfMDFe ComEmit(Emit emit)
        {
            Emit = emit;
            return Build();
        }

        public InfMDFe ComInfModal(InfModal infmodal)
        {
            InfModal = infmodal;
            return Build();
        }

        public InfMDFe ComInfDoc(InfDoc infdoc)
        {
            InfDoc = infdoc;
            return Build();
        }

        public InfMDFe ComSeg(List<Seg> seg)
        {
            Seg = seg;
            return Build();
        }

        public InfMDFe ComTotal(Tot total)
        {
            Total = total;
            return Build();
        }

        public InfMDFe ComLacres(List<Lacre> lacres)
        {
            Lacres = lacres;
            return Build();
        }

        public InfMDFe ComAutXML(List<AutXML> autxml)
        {
            AutXML = autxml;
            return Build();
        }

        public InfMDFe ComInfAdic(InfAdic infadic)
        {
            InfAdic = infadic;
            return Build();
        }

        public InfMDFe ComInfRestTec(InfRespTec infRespTec)
        {
            InfRespTec = infRespTec;
            return Build();
        }

        public InfMDFe ComProdPred(ProdPred prodPred)
        {
            ProdPred = prodPred;
            return Build();
        }
    }

    /// <summary>
    /// Unlike the other builders here, these Com* methods change this same instance and return it.
    /// </summary>
    [Serializable]
    [XmlRoot(ElementName = "MDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
    public class MDFe
    {
        [XmlElement(ElementName = "infMDFe", Namespace = "http://www.portalfiscal.inf.br/mdfe")]
        public InfMDFe InfMDFe { get; set; }
        [XmlElement(ElementName = "infMDFeSupl")]
        public InfMDFeSupl InfMdFeSupl { get; set; }
        /// <summary>
        /// Signature sits in the XML digital signature namespace, not in the MDF-e one.
        /// </summary>
        [XmlElement(ElementName = "Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#")]
        public signature Signature { get; set; }

        public string ObterNomeDoArquivo(string chaveMdfe)
        {
            return string.Format("{0}-MDFe.xml", HelperString.ExtrairChaveDfe(chaveMdfe));
        }

        public static MDFe Criar()
        {
            return new MDFe();
        }

        public MDFe ComInfMDFe(InfMDFe infMDFe)
        {
            InfMDFe = infMDFe;
            return this;
        }

        public MDFe ComSignature(signature signature)
        {
            Signature = signature;
            return this;
        }

        public MDFe CriarInfMdfeSupl(string hashQrCode)
        {
            // TipoEmissao 1 gives an address with only the numeric key and tpAmb, while any other
            // value also appends sign with hashQrCode. Reading stringId here computes the key when
            // Id is empty, so InfMDFe and its Ide must already be set.
            var qrCodeStr = InfMDFe.Ide.TipoEmissao == 1 ?
                $"https://dfe-portal.svrs.rs.gov.br/mdfe/qrCode?chMDFe={HelperString.ApenasNumeros(InfMDFe.stringId)}&tpAmb={InfMDFe.Ide.TipoAmbiente}"
                :
                $"https://dfe-portal.svrs.rs.gov.br/mdfe/qrCode?chMDFe={HelperString.ApenasNumeros(InfMDFe.stringId)}&tpAmb={InfMDFe.Ide.TipoAmbiente}&sign={hashQrCode}";

            InfMdFeSupl = InfMDFeSupl.Criar()
                                    .ComQrCode(qrCodeStr);
            return this;
        }
    }
}
