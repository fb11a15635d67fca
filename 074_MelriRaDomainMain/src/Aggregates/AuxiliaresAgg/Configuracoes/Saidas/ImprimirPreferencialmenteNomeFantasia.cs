/*
 * Boolean setting for preferring the trade name when printing; the value, false by default, goes
 * to Boleano together with a fixed label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirPreferencialmenteNomeFantasia : Boleano
    {
        public ImprimirPreferencialmenteNomeFantasia(bool valor)
            : base(valor, "Imprimir preferencialmente o nome fantasia")
        { }

        public ImprimirPreferencialmenteNomeFantasia()
            : this(false)
        { }
    }
}
