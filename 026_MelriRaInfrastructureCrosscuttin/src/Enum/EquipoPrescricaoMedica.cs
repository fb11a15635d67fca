namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The infusion set a medical prescription uses.
    /// </summary>
    public enum EquipoPrescricaoMedica
    {
        Microgotas = 0
    }
}
