/*
 * Pairs two printable text payloads, Danfe and Boletos, both starting null.
 */
namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class DocumentoFiscalEletronicoImpressaoMobileDto
    {
        public string Danfe { get; set; }
        public string Boletos { get; set; }
    }
}
