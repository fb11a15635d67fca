namespace MelriRa.Infrastructure.Crosscutting.Enum.IMendes
{
    /// <summary>
    /// Whether a company is an ICMS substitute, as the IMendes service asks for it.
    /// </summary>
    public enum SubstitutoDoIcms
    {
        CalculoMonofasico = 0,
        NaoSubstituto = 1
    }
}
