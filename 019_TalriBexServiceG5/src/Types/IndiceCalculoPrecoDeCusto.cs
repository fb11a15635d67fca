/*
 * Lists the cost components for the cost price calculation.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndiceCalculoPrecoDeCusto
    {
        /// <summary>
        /// Each value is a distinct power of two, so several components can combine into one
        /// integer. For example, 1 + 2 + 16 = 19 means unit value, freight and Ipi.
        /// </summary>
        [Description("Valor unitário da compra")]
        ValorUnitarioCompra = 1,
        [Description("Frete")]
        Frete = 2,
        [Description("Seguro")]
        Seguro = 4,
        [Description("Outras despesas")]
        OutrasDespesas = 8,
        [Description("Ipi")]
        Ipi = 16,
        [Description("Icms substituição")]
        IcmsSubstituicao = 32,
        [Description("Imposto importação")]
        ImpostoImportacao = 64,
        [Description("Despesas aduaneiras")]
        DespesasAduaneiras = 128
    }
}
