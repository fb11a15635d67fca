namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of use of a medicine (human, veterinary).
    /// </summary>
    public enum TipoUsoMedicamento
    {
        Humano = 0
    }
}
