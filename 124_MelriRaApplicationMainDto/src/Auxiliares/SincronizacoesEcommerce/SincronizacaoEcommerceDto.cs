/*
 * Models a synchronization record with a description, timestamp and product list. A null-object
 * subclass returns empty text, no products and DateTime.MinValue from its overridden getters.
 */
using NullGuard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce
{
    /// <summary>
    /// KnownType lets a DataContractSerializer accept the null-object subclass wherever this type
    /// is declared.
    /// </summary>
    [KnownType(typeof(SincronizacaoEcommerceDtoNull))]
    [NullGuard(ValidationFlags.Properties)]
    public class SincronizacaoEcommerceDto : EntityDto
    {
        #region Propriedades
        public virtual string Descricao { get; set; } = string.Empty;
        public DateTime DataSincronizacao { get; set; } = DateTime.MinValue;
        public virtual IEnumerable<ProdutoSincronizacaoEcommerceDto> Produtos { get; set; } = Enumerable.Empty<ProdutoSincronizacaoEcommerceDto>();
        public override string ToText => Descricao;
        #endregion Propriedades
    }

    /// <summary>
    /// Overrides only the getters, so Descricao, Id and ToText read as empty even after a value is
    /// assigned through the inherited setter.
    /// </summary>
    public class SincronizacaoEcommerceDtoNull : SincronizacaoEcommerceDto
    {
        #region Propriedades

        public override string Descricao { get => string.Empty; }
        public override IEnumerable<ProdutoSincronizacaoEcommerceDto> Produtos { get => Enumerable.Empty<ProdutoSincronizacaoEcommerceDto>(); }
        public override string Id { get => string.Empty; }
        public override DateTime DataInclusao { get => DateTime.MinValue; }
        public override string ToText { get => string.Empty; }
        #endregion Propriedades
    }
}
