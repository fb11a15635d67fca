/*
 * Two settlement choices, each with a Description label; ParcelaRecebida takes one implicitly.
 */
using System.ComponentModel;

namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoAcerto
    {
        [Description("NA VENDA")]
        TotalVenda = 0,
        [Description("AO RECEBER")]
        ParcelaRecebida,
    }
}
