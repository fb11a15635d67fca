using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    /// <summary>
    /// Answer of the payment validator: the id it gave a payment or a fiscal answer.
    /// </summary>
    public class RespostaVfpe
    {
        [XmlElement("IdPagamento")]
        public string IdPagamento { get; set; }

        [XmlElement("IdRespostaFiscal")]
        public string IdRespostaFiscal { get; set; }
    }
}
