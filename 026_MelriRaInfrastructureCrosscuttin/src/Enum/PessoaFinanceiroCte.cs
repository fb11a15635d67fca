namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The party of a CT-e that pays for the transport (toma): sender, dispatcher, receiver,
    /// recipient or another one.
    /// </summary>
    public enum PessoaFinanceiroCte
    {
        Remetente = 0,
        Expedidor = 1,
        Recebedor = 2,
        Destinatario = 3,
        Tomador = 4
    }
}
