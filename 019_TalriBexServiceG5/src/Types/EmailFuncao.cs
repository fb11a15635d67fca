/*
 * Classifies the role an e-mail address plays, and each member carries a Portuguese label as its
 * Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum EmailFuncao
    {
        [Description("Principal")]
        Principal,
        [Description("Comercial")]
        Comercial,
        [Description("Orçamento")]
        Orcamento,
        [Description("NF-e")]
        Nfe,
        [Description("Outro")]
        Outro
    }
}
