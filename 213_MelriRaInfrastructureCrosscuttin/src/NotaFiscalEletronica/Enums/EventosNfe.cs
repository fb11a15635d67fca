namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums
{
    /// <summary>
    /// Event types (tpEvento) of an NF-e that the service sends.
    /// </summary>
    public enum EventosNfe
    {
        CartaCorrecao = 110110,
        Cancelamento = 110111,
        CancelamentoPorSubstituicao = 110112,
        EntregaNaoConcretizadaComPagamentoEletronico = 110750,
        EntregaNaoConcretizadaComPagamentoEletronicoCancelamento = 110751,
        ManifestacaoDestinatarioConfirmacaoOperacao = 210200,
        ManifestacaoDestinatarioDesconhecimentoOperacao = 210220,
        ManifestacaoDestinatarioOperacaoNaoRealizada = 210240
    }
}
