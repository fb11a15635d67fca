/*
 * Reply to an event batch, holding idLote, tpAmb, verAplic, cOrgao, cStat, xMotivo and one
 * retEvento per returned event. Its two naming helpers pick a suffix by event code. They build
 * names of the form code_key-ret-env-suffix, ending in .xml or .err.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/nfe", ElementName = "retEnvEvento")]
    public class RetEnvEvento : AtributoVersao
    {
        [XmlElement(ElementName = "idLote")]
        public string idLote { get; set; }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "verAplic")]
        public string verAplic { get; set; }

        [XmlElement(ElementName = "cOrgao")]
        public int cOrgao { get; set; }

        [XmlElement(ElementName = "cStat")]
        public int cStat { get; set; }

        [XmlElement(ElementName = "xMotivo")]
        public string xMotivo { get; set; }

        [XmlElement(ElementName = "retEvento")]
        public List<RetEventoCTe> RetEvento { get; set; }

        /// <summary>
        /// 110110 picks cce, 110111 picks canc, and every other code falls through to manif. For
        /// example, (110111, "K") gives "110111_K-ret-env-canc.xml". chaveNfe is used as given, and
        /// a null key leaves an empty slot.
        /// </summary>
        public string ObterNomeDoArquivo(int tipoEvento, string chaveNfe)
        {
            switch (tipoEvento)
            {
                case 110110: //Carta de Correção
                    return string.Format("{0}_{1}-ret-env-cce.xml", tipoEvento, chaveNfe);

                case 110111: //Cancelamento
                    return string.Format("{0}_{1}-ret-env-canc.xml", tipoEvento, chaveNfe);

                default: //Manifestação do Destinatário
                    return string.Format("{0}_{1}-ret-env-manif.xml", tipoEvento, chaveNfe);
            }
        }

        /// <summary>
        /// Same mapping as ObterNomeDoArquivo with .err instead of .xml, so the two must change
        /// together to keep result and error names paired.
        /// </summary>
        public string ObterNomeDoArquivoDeErro(int tipoEvento, string chaveNfe)
        {
            switch (tipoEvento)
            {
                case 110110: //Carta de Correção
                    return string.Format("{0}_{1}-ret-env-cce.err", tipoEvento, chaveNfe);

                case 110111: //Cancelamento
                    return string.Format("{0}_{1}-ret-env-canc.err", tipoEvento, chaveNfe);

                default: //Manifestação do Destinatário
                    return string.Format("{0}_{1}-ret-env-manif.err", tipoEvento, chaveNfe);
            }
        }
    }
}
