/*
 * Recipient indicator code 9, not 3; the Classificacoes class of the same name uses code 6.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario
{
    /// <summary>
    /// Não contribuinte (code 9).
    /// </summary>
    public class NaoContribuinte : IndicadorIeDestinatario
    {
        public NaoContribuinte() : base(9, "Não contribuinte")
        {
        }
    }
}
