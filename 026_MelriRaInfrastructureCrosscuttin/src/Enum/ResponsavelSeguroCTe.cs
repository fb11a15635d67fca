namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Who is responsible for the insurance of a CT-e's cargo.
    /// </summary>
    public enum ResponsavelSeguroCTe
    {
        NaoEspecificado = 0
    }
}
