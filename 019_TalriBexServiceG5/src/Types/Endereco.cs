/*
 * Classifies the purpose of a postal address, from main to other, and each member is labelled by a
 * Description attribute.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum Endereco
    {
        [Description("Principal")]
        Principal,
        [Description("Cobrança")]
        Cobranca,
        [Description("Entrega")]
        Entrega,
        [Description("Orçamento")]
        Orcamento,
        [Description("Outro")]
        Outro
    }
}
