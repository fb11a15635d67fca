/*
 * Yes/no setting for printing conversion-factor data on exits; the value and a fixed label go to
 * Boleano, with false when none is given.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class ImprimirDadosFatorConversaoSaida : Boleano
    {
        public ImprimirDadosFatorConversaoSaida(bool valor)
            : base(valor, "Imprimir os dados do fator de conversão nas saídas")
        { }

        public ImprimirDadosFatorConversaoSaida()
            : this(false)
        { }
    }
}
