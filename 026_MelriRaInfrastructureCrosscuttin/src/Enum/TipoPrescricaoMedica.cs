namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of a medical prescription.
    /// </summary>
    public enum TipoPrescricaoMedica
    {
        Procedimento = 0,
        Medicamento = 1,
        Fluidoterapia = 2
    }
}
