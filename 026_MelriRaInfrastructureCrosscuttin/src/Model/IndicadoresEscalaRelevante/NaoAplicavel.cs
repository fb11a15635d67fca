/*
 * Code 0 with an empty Indicador letter; IndicadoresEscalaRelevante.Padrao also returns a new one
 * of these.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresEscalaRelevante
{
    /// <summary>
    /// Não aplicável (code 0).
    /// </summary>
    public class NaoAplicavel : IndicadorEscalaRelevante
    {
        public NaoAplicavel() : base(0, "Não aplicável", "")
        {
        }
    }
}
