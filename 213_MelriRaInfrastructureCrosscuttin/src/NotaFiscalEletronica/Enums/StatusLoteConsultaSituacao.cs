namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Enums
{
    /// <summary>
    /// Status of a batch whose documents carry protocols to read: a processed batch (104) answers so also when some of its documents were rejected.
    /// </summary>
    public enum StatusLoteConsultaSituacao
    {
        Processado = 104,
        ProcessadoComErro = 104
    }
}
