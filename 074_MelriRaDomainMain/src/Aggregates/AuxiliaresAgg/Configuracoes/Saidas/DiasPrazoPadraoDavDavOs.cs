/*
 * Integer setting derived from Inteiro that carries a fixed label for the DAV/DAV-OS deadline in
 * days.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class DiasPrazoPadraoDavDavOs : Inteiro
    {
        public DiasPrazoPadraoDavDavOs(int valor) : base(valor, "Dias de prazo do DAV/DAV-OS")
        {
        }
        /// <summary>
        /// Starts at 0 days when no value is given.
        /// </summary>
        public DiasPrazoPadraoDavDavOs() : base(0, "Dias de prazo do DAV/DAV-OS")
        {
        }
    }
}
