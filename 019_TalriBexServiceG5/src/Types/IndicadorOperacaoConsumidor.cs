/*
 * Nao (0) is labelled Normal and ConsumidorFinal is 1. Padrao at 2 has no Description.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorOperacaoConsumidor
    {
        [Description("Normal")]
        Nao = 0,
        [Description("Consumidor final")]
        ConsumidorFinal = 1,
        Padrao = 2
    }
}
