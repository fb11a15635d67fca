namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The subdivision of a kind of prescription (SNGPC).
    /// </summary>
    public enum SubdivisaoTipoReceituario
    {
        Nenhuma = 0,
        NotificacaoDuplicata = 1,
        NotificacaoReceita = 2,
        TodasSNGPC = 3
    }
}
