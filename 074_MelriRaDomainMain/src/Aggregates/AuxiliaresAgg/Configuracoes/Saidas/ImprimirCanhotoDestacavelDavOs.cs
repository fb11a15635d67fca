/*
 * Boolean setting for printing a detachable stub on the DAV-OS document, built on Boleano with a
 * fixed description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirCanhotoDestacavelDavOs : Boleano
    {
        public ImprimirCanhotoDestacavelDavOs(bool valor) : base(valor, "Imprimir canhoto destacável no DAV-OS") { }

        /// <summary>
        /// Leaves setup to Boleano.
        /// </summary>
        public ImprimirCanhotoDestacavelDavOs()
        {
        }
    }
}
