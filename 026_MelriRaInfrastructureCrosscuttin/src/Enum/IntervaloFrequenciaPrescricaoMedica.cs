namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The unit of the interval between doses of a prescription.
    /// </summary>
    public enum IntervaloFrequenciaPrescricaoMedica
    {
        Horas = 0,
        Dias = 1,
        Hora = 2,
        Dia = 3
    }
}
