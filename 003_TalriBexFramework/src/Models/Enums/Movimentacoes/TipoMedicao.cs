/*
 * Measurement kind: digital at 0, the default, or analog at 1.
 */
namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoMedicao
    {
        Digital = 0,
        Analogico = 1,
    }
}
