/*
 * Boolean setting built on Boleano, labelled for counting the payment term when a quote is
 * evaluated; without an argument the value passed is false.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class ConsiderarPrazoPagamentoNaApuracaoCotacao : Boleano
    {
        public ConsiderarPrazoPagamentoNaApuracaoCotacao(Boolean valor)
            : base(valor, "Considerar o prazo de pagamento ao apurar a cotação")
        {

        }
        public ConsiderarPrazoPagamentoNaApuracaoCotacao()
            : base(default(bool), "Considerar o prazo de pagamento ao apurar a cotação")
        {
            // Only the parameterless constructor assigns Entrada to this instance.
            Entrada = this;
        }
    }
}
