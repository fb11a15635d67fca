namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// How often a prescribed medicine is given.
    /// </summary>
    public enum FrequenciaPrescricaoMedica
    {
        Continua = 0,
        Aprazado = 1,
        NecessarioSe = 2,
        AUX = 3,
        Recorrente = 4,
        Unica = 5,
        QuandoNecessario = 6
    }
}
