namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Who pays for the transport (toma of the CT-e): one of the parties of the document, or another (Outros) given in full.
    /// </summary>
    public enum TipoTomador
    {
        Remetente = 0,
        Expedidor = 1,
        Recebedor = 2,
        Destinatario = 3,
        Outros = 4,
        /// <summary>
        /// Other names the callers give the recipient and the other payer (toma4).
        /// </summary>
        DestinatarioDaNfe = Destinatario,
        Tomador = Outros
    }
}
