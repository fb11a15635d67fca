/*
 * Five table or tab states valued 0 to 4, so Aberta is the default; the Descriptions give accented
 * labels.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum SituacaoMesaContaCliente
    {
        [Description("Aberta")]
        Aberta,
        [Description("Fechada")]
        Fechada,
        [Description("Conta emitida")]
        ContaEmitida,
        [Description("Reservada")]
        Reservada,
        [Description("Não consumo")]
        NaoConsumo
    }
}
