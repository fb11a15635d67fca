/*
 * Fixed outgoing nature code 8; not the same type as the ICMS relief reason Suframa (code 7).
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao
{
    /// <summary>
    /// The fixed nature 8: Suframa.
    /// </summary>
    public class Suframa : NaturezaOperacaoPredefinida, INaturezaOperacaoSaida
    {
        public Suframa() : base(8, "Suframa", TipoBaseNaturezaOperacao.Suframa)
        {
        }
    }
}
