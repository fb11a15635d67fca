/*
 * Commission basis, either TotalVenda (0) or ParcelaRecebida (1), with display Descriptions.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoDeComissao
    {
        [Description("Total da venda")]
        TotalVenda,
        [Description("Parcela recebida")]
        ParcelaRecebida
    }
}
