/*
 * Chooses between hour, minute and second written with or without separators.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum FormatoHora
    {
        HoraMinutoSegundo,
        HoraMinhutoSegundoSeparador
    }
}
