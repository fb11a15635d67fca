/*
 * Records a person's segmentation, meaning its type, date and an operator-alert flag, and renders
 * the type description and formatted date as two lines of text.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof(SegmentacaoDtoNull))]
    public class SegmentacaoDto
    {
        /// <summary>
        /// Starts as a TipoSegmentacaoDtoNull so SegmentacaoToText can read Tipo.Descricao before
        /// any type is assigned.
        /// </summary>
        private TipoSegmentacaoDto tipo = new TipoSegmentacaoDtoNull();
        public virtual TipoSegmentacaoDto Tipo
        {
            get { return tipo; }
            set { tipo = value; }
        }

        /// <summary>
        /// DateTime.MinValue is the default when no date has been set.
        /// </summary>
        private DateTime data = DateTime.MinValue;
        public virtual DateTime Data
        {
            get { return data; }
            set { data = value; }
        }

        public virtual bool AlertarOperadorAoIndicarNaMovimentacao { get; set; }

        /// <summary>
        /// The date is formatted by HelperDate.FormatarData using FormatoData.DiaMesAno, and a
        /// newline separates it from the type description.
        /// </summary>
        public string SegmentacaoToText => $"Tipo: {Tipo.Descricao}\nData da segmentação: {HelperDate.FormatarData(Data, FormatoData.DiaMesAno)}";
    }
}
