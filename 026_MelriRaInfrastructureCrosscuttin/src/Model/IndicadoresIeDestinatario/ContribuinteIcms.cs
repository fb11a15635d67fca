/*
 * Recipient indicator code 1, the first of IndicadoresIeDestinatario.Dados, whose codes run 1, 2
 * and 9.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario
{
    /// <summary>
    /// Contribuinte ICMS (code 1).
    /// </summary>
    public class ContribuinteIcms : IndicadorIeDestinatario
    {
        public ContribuinteIcms() : base(1, "Contribuinte ICMS")
        {
        }
    }
}
