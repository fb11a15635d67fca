namespace MelriRa.Infrastructure.Crosscutting.Enum.IMendes
{
    /// <summary>
    /// The tax characteristic of a company's main activity as the IMendes service asks for it.
    /// </summary>
    public enum CnaeCaracTrib
    {
        NaoInformado = 0,
        Pf = 1,
        COMBUSTIVEL_LUBRIFICANTE = 2,
        Todos = 3
    }
}
