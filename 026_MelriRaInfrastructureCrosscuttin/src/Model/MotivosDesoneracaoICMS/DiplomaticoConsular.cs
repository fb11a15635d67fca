/*
 * ICMS relief reason code 5, which ObterDadosPorCst offers only for CST 40, 41 and 50.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 5: Diplomático/Consular.
    /// </summary>
    public class DiplomaticoConsular : MotivoDesoneracaoICMS
    {
        public DiplomaticoConsular() : base(5, "Diplomático/Consular")
        {
        }
    }
}
