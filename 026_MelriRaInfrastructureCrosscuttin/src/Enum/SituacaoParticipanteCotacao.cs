namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The situation of a supplier taking part in a quotation.
    /// </summary>
    public enum SituacaoParticipanteCotacao
    {
        Respondido = 0,
        RecusaComresposta = 1,
        Pendente = 2,
        SemResposta = 3,
        Recusa = 4
    }
}
