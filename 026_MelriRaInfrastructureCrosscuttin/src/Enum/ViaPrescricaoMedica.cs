namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The route a prescribed medicine is given by.
    /// </summary>
    public enum ViaPrescricaoMedica
    {
        OporalJejuno = 0
    }
}
