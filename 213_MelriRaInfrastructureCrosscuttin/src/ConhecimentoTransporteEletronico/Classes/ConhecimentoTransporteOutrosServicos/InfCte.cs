/*
 * Root info element of the document: holds the sections ide, compl, emit, toma, vPrest, imp,
 * infCTeNorm, infCteComp, autXML and infRespTec, each set through a chained Com method after
 * Criar. Its Id attribute is produced on demand by stringId. If no Id was assigned, stringId
 * assembles the access key from Ide and Emit, stores cCT and cDV back into Ide, and prefixes the
 * result with CTe. XmlSerializer writes attributes before child elements, so that computation runs
 * before the ide element is written and the generated cCT and cDV appear in the same output.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.AutorizacaoXml;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Complemento;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Emitente;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Impostos;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeComplemento;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InfCTeNormal;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.InformacaoResponsavelTecnico;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Tomador;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos.Valores;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos
{
    public class InfCte : AtributoVersao
    {
        public InfCte()
        {
            // Sets the Versao inherited from AtributoVersao so new instances carry 4.0 without the
            // caller setting it.
            Versao = 4.0;
        }

        /// <summary>
        /// When this holds text, stringId uses it instead of computing a key; leaving it null or
        /// whitespace makes every read of stringId rebuild the key.
        /// </summary>
        [XmlIgnore] public string Id { get; set; }

        [XmlAttribute(AttributeName = "Id")]
        public string stringId
        {
            get
            {
                // This path needs Ide and Emit to be set; reading the attribute with either one
                // null throws NullReferenceException.
                if (string.IsNullOrWhiteSpace(Id))
                {
                    // cCT is derived from NumeroCt through FormatarNumericoNumero and stored on
                    // Ide, so it is both part of the key and written in the ide element.
                    Ide.cCT = FormatoNumerico.FormatarNumericoNumero(Ide.NumeroCt);

                    // Concatenation order fixes each field's position in the key: cUF, emission
                    // year and month as yyMM, emitter CNPJ, model, series padded to three digits,
                    // number padded to nine, tpEmis, then cCT. For example series 1 becomes 001
                    // and number 123 becomes 000000123.
                    var codigo = Ide.CodigoUf.ToString(CultureInfo.InvariantCulture) +
                                 Ide.DataHoraEmissao.ToString("yyMM") +
                                 Emit.Cnpj +
                                 Ide.Modelo +
                                 HelperInteger.ToStringLeftZero(Ide.Serie, 3) +
                                 Ide.NumeroCt.ToString("000000000") +
                                 Ide.TipoEmissao +
                                 Ide.cCT;

                    // The check digit is computed over the key without it, saved on Ide for the
                    // cDV element, and only then appended.
                    Ide.cDV = FormatoNumerico.FormatarNumericoDigitoVerificador(codigo);
                    codigo = codigo + Ide.cDV;

                    return "CTe" + HelperString.ExtrairChaveDfe(codigo);
                }

                // An assigned Id goes through the same ExtrairChaveDfe call and prefix, and
                // Ide.cCT and cDV are left untouched on this path.
                return "CTe" + HelperString.ExtrairChaveDfe(Id);
            }
            // Deserializing the attribute stores it in Id, so a parsed document keeps its key
            // instead of recomputing it.
            set { Id = value; }
        }

        [XmlElement(ElementName = "ide")]
        public Ide Ide { get; set; }

        [XmlElement(ElementName = "compl")] public Compl Compl { get; set; }

        [XmlElement(ElementName = "emit")] public Emit Emit { get; set; }

        [XmlElement(ElementName = "toma")] public Toma Toma { get; set; }

        [XmlElement(ElementName = "vPrest")] public VPrest VPrest { get; set; }

        [XmlElement(ElementName = "imp")] public Imp Imp { get; set; }

        [XmlElement(ElementName = "infCTeNorm")]
        public InfCTeNorm InfCTeNorm { get; set; }

        [XmlElement(ElementName = "infCteComp")]
        public InfCteComp InfCteComp { get; set; }

        /// <summary>
        /// Each AutXML item becomes a separate autXML element; a null list emits none.
        /// </summary>
        [XmlElement("autXML")]
        public List<AutXML> AutXML { get; set; }

        [XmlElement(ElementName = "infRespTec")]
        public InfRespTec InfRespTec { get; set; }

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

        public InfCte ComTomador(Toma tomador)
        {
            Toma = tomador;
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
