/*
 * Journey status: open at 0, the default value, or closed at 1.
 */
namespace TalriBex.Framework.Models.Enums.Jornadas
{
    public enum StatusJornada
    {
        Aberta = 0,
        Fechada = 1,
    }
}
