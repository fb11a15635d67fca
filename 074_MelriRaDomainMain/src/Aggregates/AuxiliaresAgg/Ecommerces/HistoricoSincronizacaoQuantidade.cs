/*
 * Holds one synchronized quantity and the moment it was synchronized. Setters are protected, so
 * values come from the constructor or a subclass.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces
{
    public class HistoricoSincronizacaoQuantidade
    {
        public HistoricoSincronizacaoQuantidade()
        {
        }

        /// <summary>
        /// Neither argument is checked, so a zero or negative quantity is stored as given.
        /// </summary>
        public HistoricoSincronizacaoQuantidade(DateTime dataHoraSincronizacao, Decimal quantidade)
        {
            DataHoraSincronizacao = dataHoraSincronizacao;
            Quantidade = quantidade;
        }

        public virtual DateTime DataHoraSincronizacao { get; protected set; }
        public virtual Decimal Quantidade { get; protected set; }
    }
}
