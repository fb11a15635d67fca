/*
 * Carries a price-change entry: a description, a profit percentage, a markup of tax, commission
 * and fixed-cost percentages, and calculated and base values. Each DTO is paired with a Null
 * subclass whose getters return fixed empty values. KnownType lists that subclass so a
 * data-contract serializer accepts it where the base type is declared.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco
{
    [KnownType(typeof(AlteracaoPrecoDtoNull))]
    public class AlteracaoPrecoDto : EntityDto
    {
        public virtual string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; }
        }
        public virtual decimal Percentual { get; set; }
        public virtual MarkupDto Markup
        {
            get { return _markup; }
            set { _markup = value; }
        }
        public virtual decimal ValorCalculado { get; set; }
        public virtual decimal ValorBase { get; set; }
        public virtual bool MargemBrutaDesconto { get; set; }

        /// <summary>
        /// Builds the display line from Descricao and Percentual, with Percentual passed through
        /// HelperDecimal.FormatarCampoValor using the arguments 2, 0 and false.
        /// </summary>
        public override string ToText
        {
            get { return string.Format("Índice de preço de venda: {0} Lucro: {1}%", Descricao, HelperDecimal.FormatarCampoValor(Percentual, 2, 0, false)); }
        }

        [AllowNull] private string _descricao = string.Empty;
        /// <summary>
        /// Starts as a MarkupDtoNull, so reading Markup on a fresh object yields zero percentages
        /// instead of null.
        /// </summary>
        [AllowNull] private MarkupDto _markup = new MarkupDtoNull();
    }

    /// <summary>
    /// Only the getters are overridden, so the inherited setters still accept values, yet every
    /// read returns the fixed empty value below.
    /// </summary>
    public class AlteracaoPrecoDtoNull : AlteracaoPrecoDto
    {
        public override string Id { get { return string.Empty; } }
        public override bool Ativo { get { return false; } }
        public override DateTime DataInclusao { get { return DateTime.MinValue; } }
        public override TimeSpan Versao { get { return TimeSpan.Zero; } }
        public override string Descricao { get { return string.Empty; } }
        public override decimal Percentual { get { return decimal.Zero; } }
        /// <summary>
        /// Returns a new MarkupDtoNull on each read, so two reads are never the same instance.
        /// </summary>
        public override MarkupDto Markup { get { return new MarkupDtoNull(); } }
        public override decimal ValorCalculado { get { return decimal.Zero; } }
        public override decimal ValorBase { get { return decimal.Zero; } }
        public override bool MargemBrutaDesconto { get { return false; } }
        public override string ToText { get { return string.Empty; } }
    }

    [KnownType(typeof(MarkupDtoNull))]
    public class MarkupDto
    {
        public virtual decimal PercentualImposto { get; set; }
        public virtual decimal PercentualComissao { get; set; }
        public virtual decimal PercentualCustoFixo { get; set; }
    }

    public class MarkupDtoNull : MarkupDto
    {
        public override decimal PercentualImposto { get { return decimal.Zero; } }
        public override decimal PercentualComissao { get { return decimal.Zero; } }
        public override decimal PercentualCustoFixo { get { return decimal.Zero; } }
    }
}
