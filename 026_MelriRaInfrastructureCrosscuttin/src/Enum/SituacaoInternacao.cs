namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The situation of a hospitalization.
    /// </summary>
    public enum SituacaoInternacao
    {
        Admitido = 0,
        EmAndamento = 1,
        Finalizada = 2,
        Ativa = 3,
        Internado = 4,
        EmEspera = 5
    }
}
