/*
 * Boolean setting for printing the FCP on each NF-e DANFE item, handed to Boleano with a fixed
 * label and false by default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirFcpItemDanfeNfe : Boleano
    {
        public ImprimirFcpItemDanfeNfe(bool valor)
            : base(valor, "Imprimir o FCP no item do DANFE da NF-e")
        { }

        public ImprimirFcpItemDanfeNfe()
            : this(false)
        { }
    }
}
