/*
 * Request message holding one settable Recibo string; with no constructor declared, the default
 * parameterless one applies.
 */
using System.Reactive.Linq;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.ConsultaPendencias
{
    public class MensagemConsultarProcessamentoArquivo
    {
        #region Constructors




        #endregion

        #region Properties



        public string Recibo { get; set; }
        #endregion
    }
}
