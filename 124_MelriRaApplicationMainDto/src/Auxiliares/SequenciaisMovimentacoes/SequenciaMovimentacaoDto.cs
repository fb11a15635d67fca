/*
 * Describes a numbering sequence: its type, an optional series, the current counter and a
 * description. ToText formats the series and counter for display. The null variant reads empty,
 * zero, inactive and DateTime.MinValue, but it leaves Tipo as a settable auto-property.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Enum;
using NullGuard;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.SequenciaisMovimentacoes
{
    [KnownType(typeof(SequenciaMovimentacaoDtoNull))]
    public class SequenciaMovimentacaoDto : EntityDto
    {
        public virtual TipoSequenciaMovimentacao Tipo { get; set; } = TipoSequenciaMovimentacao.SerieDocumentoFiscal;
        public virtual string Serie { get; set; } = string.Empty;
        public virtual long Contador { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;

        public override string ToText
        {
            // When Serie is null or empty, only the counter is shown. With Serie "" and Contador
            // 42 the result is "Número atual: 42"; with Serie "1" it is "Série: 1 Número atual:
            // 42".
            get => String.IsNullOrEmpty(this.Serie) ? "Número atual: " + this.Contador : "Série: " + this.Serie + " Número atual: " + this.Contador;
        }
    }

    public class SequenciaMovimentacaoDtoNull : SequenciaMovimentacaoDto
    {
        #region Overrides of SequenciaMovimentacaoDto

        public override string Descricao => string.Empty;

        public override string ToText => string.Empty;

        public override string Serie => string.Empty;

        public override long Contador => 0;

        public override bool Ativo => false;

        public override DateTime DataInclusao => DateTime.MinValue;

        #endregion

        #region Overrides of EntityDto

        public override string Id => string.Empty;

        public override TimeSpan Versao => TimeSpan.Zero;

        #endregion

        #region Overrides of SequenciaMovimentacaoDto

        /// <summary>
        /// Unlike the other overrides, this is a full auto-property with its own backing field.
        /// Tipo on the null variant can therefore still be set and read back, and it starts at
        /// SerieDocumentoFiscal like the base.
        /// </summary>
        public override TipoSequenciaMovimentacao Tipo { get; set; } = TipoSequenciaMovimentacao.SerieDocumentoFiscal;

        #endregion
    }
}
