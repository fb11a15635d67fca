/*
 * NF-e event and status codes stored as their numeric values, such as 110111 for cancellation,
 * plus 0 for a batch return; members are not in numeric order.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums
{
    public enum EventoNFe
    {
        RetornoLoteNfe = 0,
        UsoDenegado = 110101,
        AutorizacaoDeUsoNfe = 110100,
        EventoCancelamentoNfe = 110111,
        EventoCce = 110110,
        ConfirmacaoDaOperacao = 210200,
        CienciaDaOperacao = 210210,
        DesconhecimentoDaOperacao = 210220,
        OperacaoNaoRealizada = 210240,
        EventoCancelamentoNfeSubstituicao = 110112,
        Econf = 110750, 
        EconfCancelamento = 110751, 
    }
}
