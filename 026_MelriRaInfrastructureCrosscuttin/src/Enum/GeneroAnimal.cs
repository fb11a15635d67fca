namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The sex of an animal.
    /// </summary>
    public enum GeneroAnimal
    {
        Desconhecido = 0,
        SemSexo = 1
    }
}
