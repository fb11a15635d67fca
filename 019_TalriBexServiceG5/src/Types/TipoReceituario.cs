/*
 * Prescription and notification form types, numbered 1 to 5. Each Portuguese label gives the
 * form's name and its color or copy count. The value 0, the enum's default, names no member.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum TipoReceituario
    {
        [Description("Receita de Controle Especial em 2 vias (Receita Branca)")]
        ReceitaControleEspecial = 1,
        [Description("Notificação de Receita B (Notificação Azul)")]
        NotificacaoReceitaB = 2,
        [Description("Notificação de Receita Especial (Notificação Branca)")]
        NotificacaoReceitaEspecial = 3,
        [Description("Notificação de Receita A (Notificação Amarela)")]
        NotificacaoReceitaA = 4,
        [Description("Receita Antimicrobiano em 2 vias")]
        ReceitaAntimicrobiano = 5,
    }
}
