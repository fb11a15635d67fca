/*
 * Indicator code 1, paired with Iat.Truncar;
 * IndicadoresArredondamentoTruncamento.ObterPorCodigo(1) returns a new instance of it.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento
{
    /// <summary>
    /// Truncamento (code 1).
    /// </summary>
    public class Truncamento : IndicadorArredondamentoTruncamento
    {
        public Truncamento() : base(1, "Truncamento", Iat.Truncar)
        {
        }
    }
}
