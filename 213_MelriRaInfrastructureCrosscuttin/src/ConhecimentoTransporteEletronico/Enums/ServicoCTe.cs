/*
 * Lists the web service operations for transport documents: event reception, reception, receipt
 * return, protocol query, status, QR code URL and distribution.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Enums
{
    public enum ServicoCTe
    {
        RecepcaoEventoCancelamento,
        RecepcaoEventoCartaCorrecao,
        CteRecepcao,
        CteRetRecepcao,
        CteConsultaProtocolo,
        CteStatusServico,
        UrlQRCode,
        CteRecepcaoOS,
        CteDistribuicaoDFe,
        RecepcaoEventoDesacordo
    }
}
