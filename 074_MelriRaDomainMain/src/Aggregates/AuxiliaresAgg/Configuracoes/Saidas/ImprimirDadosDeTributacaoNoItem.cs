/*
 * Yes/no setting for printing tax data on each item, stored through Boleano with a fixed label and
 * false as the default.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirDadosDeTributacaoNoItem : Boleano
    {
        public ImprimirDadosDeTributacaoNoItem(bool valor)
            : base(valor, "Imprimir os dados de tributação no item")
        { }

        public ImprimirDadosDeTributacaoNoItem()
            : this(false)
        { }
    }
}
