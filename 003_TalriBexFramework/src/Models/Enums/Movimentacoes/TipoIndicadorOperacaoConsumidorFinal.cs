/*
 * Final consumer flag: Nao at 0 displays as Normal; ConsumidorFinal is 1.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoIndicadorOperacaoConsumidorFinal
    {
        [Description("Normal")]
        Nao = 0,
        [Description("Consumidor final")]
        ConsumidorFinal = 1,
    }
}
