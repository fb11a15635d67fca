/*
 * Reason code 0, which ObterDadosPorCst returns for every CST, even unknown ones.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 0: Nenhum.
    /// </summary>
    public class SemDesoneracao : MotivoDesoneracaoICMS
    {
        public SemDesoneracao() : base(0, "Nenhum")
        {
        }
    }
}
