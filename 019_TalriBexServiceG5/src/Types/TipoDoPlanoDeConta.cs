/*
 * The Descriptions use only "Receita" and "Despesa", so two or three members share each text and a
 * Description cannot identify a single member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoDoPlanoDeConta
    {
        [Description("Receita")]
        EntradaPorVenda,
        [Description("Despesa")]
        CustosVariaveis,
        [Description("Despesa")]
        CustosFixos,
        [Description("Receita")]
        OutrasSaidas,
        [Description("Despesa")]
        OutrasEntradas
    }
}
