/*
 * Request message holding a single settable IE string, with no defaults or validation.
 */
using System.Reactive.Linq;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias
{
    public class MensagemConsultarPendenciasContribuinte
    {
        #region Properties



        public string IE { get; set; }
        #endregion
    }
}
