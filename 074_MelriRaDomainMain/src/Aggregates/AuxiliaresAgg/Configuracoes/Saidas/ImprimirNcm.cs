/*
 * Boolean setting for printing the NCM; Boleano receives the value and fixed label, with false as
 * the default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirNcm : Boleano
    {
        public ImprimirNcm(bool valor)
            : base(valor, "Imprimir o NCM")
        { }

        public ImprimirNcm()
            : this(false)
        { }
    }
}
