namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The annex of the Simples Nacional tables an activity falls under.
    /// </summary>
    public enum AnexoSimplesNacional
    {
        SemAnexo = 0
    }
}
