namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The side of a text that a copy or a padding starts from.
    /// </summary>
    public enum Sentido
    {
        Esquerda,
        Direita
    }
}
