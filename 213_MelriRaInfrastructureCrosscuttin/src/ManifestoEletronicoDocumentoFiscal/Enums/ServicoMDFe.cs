/*
 * MDF-e web service operations numbered 0 to 9: four event receptions, then reception, return,
 * queries, status and synchronous reception.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Enums
{
    public enum ServicoMDFe
    {
        RecepcaoEventoCancelamento = 0,
        RecepcaoEventoEncerramento = 1,
        RecepcaoEventoInclusaoCondutor = 2,
        RecepcaoEventoInclusaoPagamento = 3,
        MdfeRecepcao = 4,
        MdfeRetRecepcao = 5,
        MdfeConsultaNaoEncerrados = 6,
        MdfeConsultaProtocolo = 7,
        MdfeStatusServico = 8,
        MdfeRecepcaoSinc = 9
    }
}
