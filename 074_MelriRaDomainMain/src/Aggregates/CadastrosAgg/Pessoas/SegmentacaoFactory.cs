/*
 * Collects a segmentation type, a date and an operator-alert flag through chained setters that
 * each return the same factory, then hands them to the Segmentacao constructor in Criar. Any
 * setter left uncalled keeps its field's default: a null type, DateTime.MinValue, or false.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public class SegmentacaoFactory
    {
        private TipoSegmentacao tipoSegmentador;
        private DateTime data;
        private bool alertarOperadorAoIndicarNaMovimentacao;

        public virtual SegmentacaoFactory SetarTipo(TipoSegmentacao tipoSegmentacao)
        {
            this.tipoSegmentador = tipoSegmentacao;
            return this;
        }

        public virtual SegmentacaoFactory SetarData(DateTime data)
        {
            this.data = data;
            return this;
        }

        public virtual SegmentacaoFactory SetarAlertarOperadorAoIndicarNaMovimentacao(bool alertarOperadorAoIndicarNaMovimentacao)
        {
            this.alertarOperadorAoIndicarNaMovimentacao = alertarOperadorAoIndicarNaMovimentacao;
            return this;
        }

        /// <summary>
        /// Reads the fields without clearing them, so repeated calls build further instances with
        /// the same values.
        /// </summary>
        public virtual Segmentacao Criar()
        {
            return new Segmentacao(data, tipoSegmentador, alertarOperadorAoIndicarNaMovimentacao);
        }
    }
}
