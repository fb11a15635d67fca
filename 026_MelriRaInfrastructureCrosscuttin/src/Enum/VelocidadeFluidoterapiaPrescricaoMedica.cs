namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The rate unit of a fluid therapy prescription.
    /// </summary>
    public enum VelocidadeFluidoterapiaPrescricaoMedica
    {
        MicrogotasPorMinuto = 0
    }
}
