/*
 * Yes/no setting for printing the location; the value and a fixed label go to Boleano, false when
 * built without arguments.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirLocalizacao : Boleano
    {
        public ImprimirLocalizacao(bool valor)
            : base(valor, "Imprimir a localização")
        { }

        public ImprimirLocalizacao()
            : this(false)
        { }
    }
}
