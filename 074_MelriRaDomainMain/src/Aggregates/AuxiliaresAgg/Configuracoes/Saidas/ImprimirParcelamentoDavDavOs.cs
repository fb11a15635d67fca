/*
 * Boolean setting for printing the instalment plan on DAV and DAV-OS, passed with a fixed label to
 * Boleano and false unless set.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirParcelamentoDavDavOs : Boleano
    {
        public ImprimirParcelamentoDavDavOs(bool valor)
            : base(valor, "Imprimir o parcelamento no DAV e no DAV-OS")
        { }

        public ImprimirParcelamentoDavDavOs()
            : this(false)
        { }
    }
}
