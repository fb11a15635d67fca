/*
 * Wraps the yes/no option for including freight when a quotation is evaluated, passing the value
 * with its fixed description to the Boleano base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class ConsiderarFreteNaApuracaoCotacao : Boleano
    {
        public ConsiderarFreteNaApuracaoCotacao(bool valor)
            : base(valor, "Considerar o frete ao apurar a cotação")
        {
        }
        public ConsiderarFreteNaApuracaoCotacao()
        {
        }
    }
}
