/*
 * Yes/no setting for printing the pre-sale on A4 paper; Boleano takes the value and fixed label,
 * and the default is false.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirPreVendaEmFolhaA4 : Boleano
    {
        public ImprimirPreVendaEmFolhaA4(bool valor)
            : base(valor, "Imprimir a pré-venda em folha A4")
        { }

        public ImprimirPreVendaEmFolhaA4()
            : this(false)
        { }
    }
}
