namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The side of a text that a filling goes to.
    /// </summary>
    public enum Direcao
    {
        Esquerda,
        Direita
    }
}
