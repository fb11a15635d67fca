/*
 * Boolean setting derived from Boleano whose label concerns prompting to print attached images
 * when printing a DAV-OS.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class SolicitarImpressaoImagensAnexasDavOs : Boleano
    {
        public SolicitarImpressaoImagensAnexasDavOs(bool valor) : base(valor, "Solicitar impressão das imagens anexadas ao imprimir DAV-OS")
        {
        }
        /// <summary>
        /// Starts the flag at false, so the prompt stays off unless built with true.
        /// </summary>
        public SolicitarImpressaoImagensAnexasDavOs() : base(false, "Solicitar impressão das imagens anexadas ao imprimir DAV-OS")
        {
        }
    }
}
