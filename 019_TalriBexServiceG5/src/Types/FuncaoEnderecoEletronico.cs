/*
 * Classifies the role of an electronic address. It matches EmailFuncao up to Nfe, but Cobranca
 * takes 4, which moves Outro to 5.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum FuncaoEnderecoEletronico
    {
        [Description("Principal")]
        Principal,
        [Description("Comercial")]
        Comercial,
        [Description("Orçamento")]
        Orcamento,
        [Description("NF-e")]
        Nfe,
        [Description("Cobrança")]
        Cobranca,
        [Description("Outro")]
        Outro
    }
}
