/*
 * Describes one stock item consumed by a production order, paired with a Null subclass that
 * returns fixed empty values. KnownType lets data-contract serialization accept an
 * ItemEstoqueOrdemProducaoDtoNull wherever the base type is declared. Every property is virtual so
 * the Null subclass can override it. The properties marked DefaultValue with the Null type are
 * exactly the ones that subclass overrides. SubtituidoProdutoReferencia and QuantidadeFalta use
 * the bare attribute and keep their ordinary behaviour.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Nullable.Attributes;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao
{
    [KnownType(typeof(ItemEstoqueOrdemProducaoDtoNull))]
    public class ItemEstoqueOrdemProducaoDto : BaseDto
    {
        [DefaultValue]
        public virtual string SubtituidoProdutoReferencia { get; set; } = string.Empty;
        [DefaultValue(typeof(ItemEstoqueOrdemProducaoDtoNull))]
        public virtual string ProdutoReferencia { get; set; } = string.Empty;
        [DefaultValue(typeof(ItemEstoqueOrdemProducaoDtoNull))]
        public virtual string ProdutoDescricao { get; set; } = string.Empty;
        [DefaultValue(typeof(ItemEstoqueOrdemProducaoDtoNull))]
        public virtual string UnidadeMedida { get; set; } = string.Empty;
        [DefaultValue(typeof(ItemEstoqueOrdemProducaoDtoNull))]
        public virtual decimal QuantidadeNecessaria { get; set; } = decimal.Zero;
        [DefaultValue]
        public virtual decimal QuantidadeFalta { get; set; } = decimal.Zero;
        /// <summary>
        /// Both stock members start as EstoqueDtoNull instances rather than null, so callers can
        /// read their members without a null check.
        /// </summary>
        [DefaultValue(typeof(ItemEstoqueOrdemProducaoDtoNull))]
        public virtual EstoqueDto Estoque { get; set; } = new EstoqueDtoNull();
        [DefaultValue(typeof(ItemEstoqueOrdemProducaoDtoNull))]
        public virtual EstoqueDto EstoqueSaida { get; set; } = new EstoqueDtoNull();
        [DefaultValue(typeof(ItemEstoqueOrdemProducaoDtoNull))]
        public virtual bool Incluido { get; set; } = false;
        [DefaultValue(typeof(ItemEstoqueOrdemProducaoDtoNull))]
        public virtual string OrdemProducaoVinculadaReferencia { get; set; } = string.Empty;
        [DefaultValue(typeof(ItemEstoqueOrdemProducaoDtoNull))]
        public virtual string OrdemProducaoVinculadaDescricao { get; set; } = string.Empty;
        /// <summary>
        /// Computed from the reference alone, so it is false for null or "" and true for any value
        /// such as "OP-1". It has no setter.
        /// </summary>
        public virtual bool PossuiOrdemProducaoVinculada { get => !String.IsNullOrEmpty(OrdemProducaoVinculadaReferencia); }
    }

    /// <summary>
    /// Each override supplies only a getter and keeps the inherited setter. A value assigned to one
    /// of these properties on a Null instance is stored, but every read still returns the constant.
    /// </summary>
    public class ItemEstoqueOrdemProducaoDtoNull : ItemEstoqueOrdemProducaoDto
    {
        public override string ProdutoReferencia => string.Empty;
        public override string ProdutoDescricao => string.Empty;
        public override string UnidadeMedida => string.Empty;
        public override decimal QuantidadeNecessaria => decimal.Zero;
        /// <summary>
        /// A new EstoqueDtoNull is built on every read, so two reads never return the same
        /// instance.
        /// </summary>
        public override EstoqueDto Estoque => new EstoqueDtoNull();
        public override EstoqueDto EstoqueSaida => new EstoqueDtoNull();
        public override bool Incluido => false;
        public override string OrdemProducaoVinculadaReferencia => string.Empty;
        public override string OrdemProducaoVinculadaDescricao => string.Empty;

        /// <summary>
        /// Pinned to false directly rather than derived from the overridden reference.
        /// </summary>
        public override bool PossuiOrdemProducaoVinculada => false;

        public override string ToText => string.Empty;
    }
}
