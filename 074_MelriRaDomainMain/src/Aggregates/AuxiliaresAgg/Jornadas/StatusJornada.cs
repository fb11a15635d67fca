/*
 * Aberta is 0, so a new StatusJornada field starts as Aberta.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Jornadas
{
    public enum StatusJornada
    {
        Aberta = 0,

        Fechada = 1
    }
}
