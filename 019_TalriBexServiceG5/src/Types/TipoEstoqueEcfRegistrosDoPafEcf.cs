/*
 * Partial (0, the default) or total stock scope for ECF records.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoEstoqueEcfRegistrosDoPafEcf
    {
        Parcial = 0,
        Total = 1
    }
}
