/*
 * Wraps the yes/no option for including other costs when a quotation is evaluated, handing the
 * value and its fixed description to the Boleano base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class ConsiderarOutrosCustosNaApuracaoCotacao : Boleano
    {
        public ConsiderarOutrosCustosNaApuracaoCotacao(bool valor)
            : base(valor, "Considerar outros custos ao apurar a cotação")
        {
        }
        public ConsiderarOutrosCustosNaApuracaoCotacao()
        {
        }
    }
}
