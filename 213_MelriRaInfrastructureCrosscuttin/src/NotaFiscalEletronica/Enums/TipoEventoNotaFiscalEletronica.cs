namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums
{
    /// <summary>
    /// Event types (tpEvento) whose own schema validates the event sent.
    /// </summary>
    public enum TipoEventoNotaFiscalEletronica
    {
        CorrecaoNFe = 110110,
        CancelarNFe = 110111,
        CancelarNFePorSubstituicao = 110112,
        ManifestacaoEntregaNFe = 110750,
        CancManifestacaoEntregaNFe = 110751
    }
}
