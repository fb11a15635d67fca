namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The risk colour of a hospitalization.
    /// </summary>
    public enum RiscoInternacao
    {
        Verde = 0,
        Amarelo = 1,
        Laranja = 2,
        Vermelho = 3,
        Preto = 4,
        baixo = 5
    }
}
