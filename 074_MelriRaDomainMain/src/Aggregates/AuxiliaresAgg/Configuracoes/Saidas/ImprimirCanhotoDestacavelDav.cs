/*
 * Boolean setting for printing a detachable stub on the DAV document, built on Boleano with a
 * fixed description.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirCanhotoDestacavelDav : Boleano
    {
        public ImprimirCanhotoDestacavelDav(bool valor) : base(valor, "Imprimir canhoto destacável no DAV") { }

        /// <summary>
        /// Sets no value or description itself.
        /// </summary>
        public ImprimirCanhotoDestacavelDav()
        {
        }
    }
}
