/*
 * Wraps the infEvento result of a single event, as found in RetEnvEvento.RetEvento and
 * ProcEventoCTe. Its file-name helpers repeat RetEnvEvento's mapping exactly, so a change to one
 * needs the same change in the other.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.Eventos
{
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte", ElementName = "retEventoCTe")]
    public class RetEventoCTe : AtributoVersao
    {
        [XmlElement(ElementName = "infEvento")]
        public InfEventoRet InfEvento { get; set; }

        /// <summary>
        /// For example, (110110, "K") gives "110110_K-ret-env-cce.xml". Any code other than 110110
        /// or 110111 gets the manif suffix.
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
        /// The .err twin of ObterNomeDoArquivo, with identical code-to-suffix choices.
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
