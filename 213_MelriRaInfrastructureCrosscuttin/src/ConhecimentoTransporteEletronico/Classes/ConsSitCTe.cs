/*
 * Builds the consSitCTe request that queries the status of one CTe by its access key; the target
 * environment is sent as tpAmb.
 */
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes
{
    [XmlRoot(Namespace = "http://www.portalfiscal.inf.br/cte", ElementName = "consSitCTe")]
    public class ConsSitCTe : AtributoVersao
    {
        public ConsSitCTe()
        {
            Versao = 4;
            xServ = "CONSULTAR";
        }

        /// <summary>
        /// Chaining to this() first sets Versao to 4 and xServ to CONSULTAR, and then fills in the
        /// environment and key.
        /// </summary>
        public ConsSitCTe(TipoAmbiente tipoAmbiente, string chaveAcessoCTe) : this()
        {
            // The enum is stored as its integer value, because that number is what gets
            // serialized.
            tpAmb = (int)tipoAmbiente;
            chCTe = chaveAcessoCTe;
        }

        [XmlElement(ElementName = "tpAmb")]
        public int tpAmb { get; set; }

        [XmlElement(ElementName = "xServ")]
        public string xServ { get; set; }

        [XmlElement(ElementName = "chCTe")]
        public string chCTe { get; set; }
    }
}
