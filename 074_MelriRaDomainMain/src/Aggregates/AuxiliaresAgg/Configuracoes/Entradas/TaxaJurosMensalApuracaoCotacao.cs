/*
 * Decimal setting built on Tipos.Decimal for the percent per month that each month of payment term
 * is worth to the company when quotes are evaluated; without an argument the value passed is 0.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas
{
    public class TaxaJurosMensalApuracaoCotacao : Tipos.Decimal
    {
        public TaxaJurosMensalApuracaoCotacao(decimal valor)
            : base(valor, "Quanto vale para a empresa cada mês de prazo de pagamento (% ao mês)")
        {

        }
        public TaxaJurosMensalApuracaoCotacao()
            : base(default(decimal), "Quanto vale para a empresa cada mês de prazo de pagamento (% ao mês)")
        {
            Entrada = this;
        }
    }
}
