/*
 * Commission kinds 1 to 5; only the first two carry Description labels.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Pessoa
{
    public enum TipoComissao
    {
        [Description("Total da venda")]
        TotalVenda = 1,
        [Description("Parcela recebida")]
        ParcelaRecebida = 2,
        Operador = 3,
        OverPrice = 4,
        Valor = 5,
    }
}
