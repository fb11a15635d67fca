namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The unit of a prescribed medicine.
    /// </summary>
    public enum UnidadeMedicamentoPrescricaoMedica
    {
        Comprimido = 0
    }
}
