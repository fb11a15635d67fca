/*
 * Maps the retEventoMDFe reply and derives file names from an event type and a key. Neither method
 * reads InfEvento, so the names depend only on the arguments.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos
{
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/mdfe", ElementName = "retEventoMDFe")]
    public class RetEventoMDFe : AtributoVersao
    {
        [XmlElement(ElementName = "infEvento")]
        public InfEventoRet InfEvento { get; set; }


        public string ObterNomeDoArquivo(int tipoEvento, string chaveNfe)
        {
            // Only 110111 and 110114 get their own suffixes, and every other value falls to
            // -ret-env-enc. For example, 110111 with key "K" gives "110111_K-ret-env-canc.xml".
            switch (tipoEvento)
            {
                case 110111:
                    return $"{tipoEvento}_{chaveNfe}-ret-env-canc.xml";
                case 110114:
                    return $"{tipoEvento}_{chaveNfe}-ret-env-incCodutor.xml";
                default:
                    return $"{tipoEvento}_{chaveNfe}-ret-env-enc.xml";
            }
        }

        public string ObterNomeDoArquivoDeErro(int tipoEvento, string chaveNfe)
        {
            // Mirrors ObterNomeDoArquivo with the .err extension, so the two names for one event
            // differ only there, as in "110114_K-ret-env-incCodutor.err".
            switch (tipoEvento)
            {
                case 110111:
                    return $"{tipoEvento}_{chaveNfe}-ret-env-canc.err";
                case 110114:
                    return $"{tipoEvento}_{chaveNfe}-ret-env-incCodutor.err";
                default:
                    return $"{tipoEvento}_{chaveNfe}-ret-env-enc.err";
            }
        }
    }
}
