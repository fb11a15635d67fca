/*
 * Operation indicator code 0, returned new by IndicadoresOperacaoConsumidorFinal.ObterNormal and
 * by ObterPorCodigo(0).
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal
{
    /// <summary>
    /// Normal (code 0).
    /// </summary>
    public class Normal : IndicadorOperacaoConsumidorFinal
    {
        public Normal() : base(0, "Normal")
        {
        }
    }
}
