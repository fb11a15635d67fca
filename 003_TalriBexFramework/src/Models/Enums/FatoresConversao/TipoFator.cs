/*
 * Conversion factor operation: multiply at 0, the default, or divide at 1.
 */
namespace TalriBex.Framework.Models.Enums.FatoresConversao
{
    public enum TipoFator
    {
        Multiplica = 0,
        Divide = 1,
    }
}
