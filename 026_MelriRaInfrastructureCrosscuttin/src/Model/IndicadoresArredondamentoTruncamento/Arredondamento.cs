/*
 * Indicator code 0, which pairs its code with Iat.Arredondar, so the PAF-ECF files read Tipo
 * rather than Codigo.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento
{
    /// <summary>
    /// Arredondamento (code 0).
    /// </summary>
    public class Arredondamento : IndicadorArredondamentoTruncamento
    {
        public Arredondamento() : base(0, "Arredondamento", Iat.Arredondar)
        {
        }
    }
}
