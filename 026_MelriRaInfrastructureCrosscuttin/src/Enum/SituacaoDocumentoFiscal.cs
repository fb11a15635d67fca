namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Situation code of an issued fiscal document as the accounting exports receive it: 0 for an
    /// authorized document, 1 denied and 2 cancelled (as the transport documents give them), 9 a
    /// voided number.
    /// </summary>
    public enum SituacaoDocumentoFiscal
    {
        Autorizado = 0,
        Denegado = 1,
        Cancelado = 2,
        Inutilizada = 9
    }
}
