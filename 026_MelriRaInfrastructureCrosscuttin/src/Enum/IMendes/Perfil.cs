namespace MelriRa.Infrastructure.Crosscutting.Enum.IMendes
{
    /// <summary>
    /// The profile of a company as the IMendes service asks for it.
    /// </summary>
    public enum Perfil
    {
        Cliente = 0,
        IA = 1
    }
}
