/*
 * ICMS relief reason code 4, offered by ObterDadosPorCst only for CST 40, 41 and 50.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 4: Frotista/Locadora.
    /// </summary>
    public class FrotistaLocadora : MotivoDesoneracaoICMS
    {
        public FrotistaLocadora() : base(4, "Frotista/Locadora")
        {
        }
    }
}
