namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The unit of how long a prescription lasts.
    /// </summary>
    public enum PorQuantoTempoPrescricaoMedica
    {
        Hora = 0,
        Dia = 1,
        Horas = 2,
        Dias = 3,
        Vezes = 4,
        Vez = 5
    }
}
