/*
 * Four cheque states valued 0 to 3, with accented display text in the Descriptions, such as
 * "Substituído".
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum SituacaoCheque
    {
        [Description("Pendente")]
        Pendente,
        [Description("Recebido")]
        Recebido,
        [Description("Devolvido")]
        Devolvido,
        [Description("Substituído")]
        Substituido
    }
}
