namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The unit of a fluid therapy prescription.
    /// </summary>
    public enum UnidadeFluidoterapiaPrescricaoMedica
    {
        Gotejamento = 0,
        MacrogotaPor100Ml = 1
    }
}
