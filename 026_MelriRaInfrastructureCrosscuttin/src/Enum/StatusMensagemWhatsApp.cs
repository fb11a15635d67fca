namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Sending state of a message shared through WhatsApp.
    /// </summary>
    public enum StatusMensagemWhatsApp
    {
        Pendente = 0,
        Enviada = 1,
        Erro = 2
    }
}
