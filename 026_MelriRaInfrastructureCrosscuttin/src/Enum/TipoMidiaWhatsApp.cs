namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of media a WhatsApp message carries.
    /// </summary>
    public enum TipoMidiaWhatsApp
    {
        Documento = 0,
        Imagem = 1,
        Audio = 2,
        Video = 3,
        ArquivoTexto = 4
    }
}
