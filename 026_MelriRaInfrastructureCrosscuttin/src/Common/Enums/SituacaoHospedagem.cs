namespace MelriRa.Infrastructure.Crosscutting.Common.Enums
{
    /// <summary>
    /// The codes of the reserved situations of a stay: pre-reserved and reserved (a stay is a
    /// reservation while its situation holds either).
    /// </summary>
    public enum SituacaoHospedagem : byte
    {
        PreReservado = 1,
        Reservado = 2
    }
}
