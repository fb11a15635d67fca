/*
 * Nenhum is fixed at -1, so Normal becomes 0, which makes Normal, not Nenhum, the default value of
 * the type.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoDoCTe
    {
        [Description("Nenhum")]
        Nenhum = -1,
        [Description("CT-e Normal")]
        Normal,
        [Description("CT-e de Complemento de Valores")]
        Complemento,
        [Description("CT-e de Anulação de Valores")]
        Anulacao,
        [Description("CT-e Substituto")]
        Substituto
    }
}
