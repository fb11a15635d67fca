/*
 * Models the processed-document XML root cteProc, holding the signed CTe and its protCTe protocol.
 * Callers start from Criar and chain ComCTe and ComprotCTe. Each of those sets the field on the
 * receiver and then returns a fresh copy from Build, so the original and the returned object both
 * hold the value. ObterNomeDoArquivo builds a file name from a key run through
 * HelperString.ExtrairChaveDfe.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.ConhecimentoTransporte;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    [Serializable]
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte", ElementName = "cteProc")]
    public class CTeProc : AtributoVersao
    {
        public CTeProc()
        { }

        private CTeProc(CTe cte, ProtCTe protcte)
        {
            CTe = cte;
            protCTe = protcte;
        }

        [XmlElement(ElementName = "CTe")]
        public CTe CTe { get; set; }

        [XmlElement(ElementName = "protCTe")]
        public ProtCTe protCTe { get; set; }

        /// <summary>
        /// The copy receives only CTe and protCTe through the private constructor. Inherited
        /// members such as Versao stay at their defaults on the new instance.
        /// </summary>
        protected CTeProc Build()
        {
            return new CTeProc(CTe, protCTe);
        }

        public string ObterNomeDoArquivo(String chaveNfe)
        {
            return String.Format("{0}-procCTe.xml", HelperString.ExtrairChaveDfe(chaveNfe));
        }

        public static CTeProc Criar()
        {
            return new CTeProc();
        }

        public CTeProc ComCTe(CTe cte)
        {
            CTe = cte;
            return Build();
        }

        public CTeProc ComprotCTe(ProtCTe protcte)
        {
            protCTe = protcte;
            return Build();
        }
    }
}
