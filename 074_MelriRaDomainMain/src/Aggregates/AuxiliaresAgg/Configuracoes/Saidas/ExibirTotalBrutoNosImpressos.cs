/*
 * Boolean setting for showing the gross total on printouts, passed with its fixed label to
 * Boleano; it starts false when built without a value.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ExibirTotalBrutoNosImpressos : Boleano
    {
        public ExibirTotalBrutoNosImpressos(bool valor)
            : base(valor, "Exibir o total bruto nos impressos")
        { }

        public ExibirTotalBrutoNosImpressos()
            : this(false)
        { }
    }
}
