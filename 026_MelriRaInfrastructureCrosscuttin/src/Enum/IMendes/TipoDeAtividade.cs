namespace MelriRa.Infrastructure.Crosscutting.Enum.IMendes
{
    /// <summary>
    /// The kind of activity of a company as the IMendes service asks for it.
    /// </summary>
    public enum TipoDeAtividade
    {
        Desconhecida = 0,
        Industrial = 1,
        NAO_INCIDENCIA = 2,
        Comercio = 3
    }
}
