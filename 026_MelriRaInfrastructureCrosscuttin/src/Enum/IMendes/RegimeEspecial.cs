namespace MelriRa.Infrastructure.Crosscutting.Enum.IMendes
{
    /// <summary>
    /// The special tax regime of a company as the IMendes service asks for it.
    /// </summary>
    public enum RegimeEspecial
    {
        NaoInformado = 0
    }
}
