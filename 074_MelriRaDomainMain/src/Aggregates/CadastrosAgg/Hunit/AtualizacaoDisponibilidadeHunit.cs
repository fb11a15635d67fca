/*
 * Stores a start and end date-time trimmed to the minute, plus a grouping reference string, on top
 * of ObjetoHunit. All three properties have protected setters, so outside code sets the dates only
 * through SetarDataInicialDataFinal.
 */
using System;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    public class AtualizacaoDisponibilidadeHunit : ObjetoHunit
    {
        #region Propriedades

        public virtual DateTime DataInicial { get; protected set; }
        public virtual DateTime DataFinal { get; protected set; }
        public virtual string AgrupamentoReferencia { get; protected set; }

        #endregion

        #region Métodos

        /// <summary>
        /// Rebuilds each value without seconds or fractions, so 14:35:47.250 becomes 14:35:00 with
        /// Kind Unspecified. The same instance is returned.
        /// </summary>
        public virtual AtualizacaoDisponibilidadeHunit SetarDataInicialDataFinal(DateTime dataInicial, DateTime dataFinal)
        {
            this.DataInicial = new DateTime(dataInicial.Year, dataInicial.Month, dataInicial.Day, dataInicial.Hour, dataInicial.Minute, 0);
            this.DataFinal = new DateTime(dataFinal.Year, dataFinal.Month, dataFinal.Day, dataFinal.Hour, dataFinal.Minute, 0);
            return this;
        }

        #endregion
    }
}
