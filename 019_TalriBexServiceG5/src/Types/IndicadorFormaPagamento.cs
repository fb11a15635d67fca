using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Cash, term or other payment at the implicit values 0 to 2, with Portuguese Description
    /// labels.
    /// </summary>
    public enum IndicadorFormaPagamento
    {
        [Description("Pagamento à vista")]
        PagamentoAVista,
        [Description("Pagamento a prazo")]
        PagamentoAPrazo,
        [Description("Outros")]
        Outros
    }
}
