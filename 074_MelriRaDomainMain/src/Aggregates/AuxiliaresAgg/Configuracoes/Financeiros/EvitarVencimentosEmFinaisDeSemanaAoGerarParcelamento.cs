/*
 * Boolean setting on Boleano for moving due dates that would fall on weekends when installments
 * are generated.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros
{
    public class EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento
        : Boleano
    {
        public EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento(Boolean valor)
            : base(valor, "Alterar vencimento quando o mesmo for gerado para finais de semana")
        {
        }

        /// <summary>
        /// Supplies no value or label; passes this instance to Inicializar.
        /// </summary>
        public EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento()
        {
            this.Inicializar(this);
        }
    }
}
