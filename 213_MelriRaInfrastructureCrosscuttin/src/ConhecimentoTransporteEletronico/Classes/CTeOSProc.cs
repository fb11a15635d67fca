/*
 * Holds a CTe OS document and its protocol as one XML-serializable object with root element
 * cteOSProc in the portalfiscal cte namespace. Criar starts an empty instance. ComCTe and
 * ComprotCTe each assign to the instance they are called on and then return a fresh copy from
 * Build that carries both current references. The two file-name helpers pass the given key through
 * ExtrairChaveDfe and add a fixed suffix.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporteOutrosServicos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    [Serializable]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte", ElementName = "cteOSProc")]
    public class CTeOSProc : AtributoVersao
    {
       
        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to build this type while
        /// deserializing.
        /// </summary>
        public CTeOSProc() { }

        private CTeOSProc(CTeOs cte, ProtCTe protcte)
        {
            CTe = cte;
            protCTe = protcte;
        }

        [XmlElement(ElementName = "CTeOS")]
        public CTeOs CTe { get; set; }

        [XmlElement(ElementName = "protCTe")]
        public ProtCTe protCTe { get; set; }

        /// <summary>
        /// The new instance shares the same CTe and protCTe references; the objects themselves are
        /// not copied.
        /// </summary>
        protected CTeOSProc Build()
        {
            return new CTeOSProc(CTe, protCTe);
        }

        public string ObterNomeDoArquivo(string chaveNfe)
        {
            return string.Format("{0}-procCTe.xml", chaveNfe.ExtrairChaveDfe());
        }

        public string ObterNomeDoArquivoDenegado(string chaveNfe)
        {
            return string.Format("{0}-den.xml", chaveNfe.ExtrairChaveDfe());
        }

        public static CTeOSProc Criar()
        {
            return new CTeOSProc();
        }

        /// <summary>
        /// The receiver is changed as well, so a chain like Criar().ComCTe(a).ComprotCTe(p) returns
        /// a copy that holds both a and p.
        /// </summary>
        public CTeOSProc ComCTe(CTeOs cte)
        {
            CTe = cte;
            return Build();
        }

        public CTeOSProc ComprotCTe(ProtCTe protcte)
        {
            protCTe = protcte;
            return Build();
        }
    }
}
