/*
 * Commission base kinds 0 to 2; two aliases reuse 1 and 2.
 */
namespace TalriBex.Framework.Models.Enums.Pessoa
{
    public enum TipoBaseCalculoComissao
    {
        TotalBruto = 0,
        Total = 1,
        TotalLiquido = 2,
        Recebimentos = Total,
        ValorVendaMenosImposto = TotalLiquido,
    }
}
