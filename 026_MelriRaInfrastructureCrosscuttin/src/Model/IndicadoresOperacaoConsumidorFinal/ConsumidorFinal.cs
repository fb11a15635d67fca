/*
 * Operation indicator code 1, returned new by
 * IndicadoresOperacaoConsumidorFinal.ObterConsumidorFinal and by ObterPorCodigo(1).
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal
{
    /// <summary>
    /// Consumidor final (code 1).
    /// </summary>
    public class ConsumidorFinal : IndicadorOperacaoConsumidorFinal
    {
        public ConsumidorFinal() : base(1, "Consumidor final")
        {
        }
    }
}
