/*
 * Records a segmentation: its type, the date it applied, that date's month, and a flag telling
 * whether the operator is alerted on movement. Data and Mes stay null unless a non-default date is
 * given, and SetarTipoSegmentacao swaps the type and stamps the current time.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposSegmentacao;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class Segmentacao
    {
        #region Construtores

        // Novo
        public Segmentacao(DateTime data = new DateTime(), TipoSegmentacao tipo = null, bool alertarOperadorAoIndicarNaMovimentacao = false)
        {
            // new DateTime() equals DateTime.MinValue, so omitting data leaves Data and Mes null;
            // a date in March sets Mes to 3.
            if (data != DateTime.MinValue)
            {
                Data = data;
                Mes = data.Month;
            }

            Tipo = tipo;
            AlertarOperadorAoIndicarNaMovimentacao = alertarOperadorAoIndicarNaMovimentacao;
        }

        // EF
        public Segmentacao() { }

        #endregion

        #region Propriedades

        public virtual DateTime? Data { get; protected set; }
        public virtual int? Mes { get; protected set; }
        public virtual TipoSegmentacao Tipo { get; protected set; }
        public virtual bool AlertarOperadorAoIndicarNaMovimentacao { get; protected set; }

        /// <summary>
        /// A null Tipo or Data renders as empty text after its label.
        /// </summary>
        public virtual string SegmentacaoToText =>
            string.Format("Tipo: {0}\nData da segmentação: {1}", Tipo?.Descricao, Data?.FormatarData(FormatoData.PadraoComDuasBarras));

        #endregion

        #region Metodos

        /// <summary>
        /// Mes is not touched here, so it keeps its earlier value or stays null.
        /// </summary>
        public virtual void SetarTipoSegmentacao(TipoSegmentacao tipoSegmentacao)
        {
            Data = DateTime.Now;
            Tipo = tipoSegmentacao;
        }

        #endregion
    }
}
