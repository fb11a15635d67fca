/*
 * Buyer data for a consumer sale, normalized in the constructor. The name goes through
 * HelperString.RemoverAcentos, and the document type code is derived from the length of the
 * document number.
 */
using System;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Sngpc
{
    [Serializable]
    public class CompradorMedicamento
    {
        public CompradorMedicamento()
        {
        }

        public CompradorMedicamento(string nomeComprador, string numeroDocumento, string orgaoExpedidor, string ufEmissaoDocumento)
        {
            NomeComprador = HelperString.RemoverAcentos(nomeComprador);
            // A 14-character number gives "62" and any other length gives "2", so "12345678"
            // yields "2". numeroDocumento must not be null, because its Length is read here.
            TipoDocumento = numeroDocumento.Length == 14 ? "62" : "2";
            NumeroDocumento = numeroDocumento;
            OrgaoExpedidor = HelperString.IsEmptyUseNull(orgaoExpedidor);
            UFEmissaoDocumento = HelperString.IsEmptyUseNull(ufEmissaoDocumento);
        }

        [XmlElement(ElementName = "nomeComprador")]
        public string NomeComprador { get; set; }
        [XmlElement(ElementName = "tipoDocumento")]
        public string TipoDocumento { get; set; }
        [XmlElement(ElementName = "numeroDocumento")]
        public string NumeroDocumento { get; set; }
        [XmlElement(ElementName = "orgaoExpedidor")]
        public string OrgaoExpedidor { get; set; }
        [XmlElement(ElementName = "UFEmissaoDocumento")]
        public string UFEmissaoDocumento { get; set; }
    }
}
