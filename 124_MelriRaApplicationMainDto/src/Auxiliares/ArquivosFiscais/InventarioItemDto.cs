/*
 * Describes one inventory line: product references, codes, unit, price, quantity, total, rate and
 * taxation. InventarioItemDtoNull overrides the getters to return fixed values. [KnownType] lets
 * data contract serialization accept that subtype where this type is declared.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais
{
    [KnownType(typeof(InventarioItemDtoNull))]
    public class InventarioItemDto
    {
        public virtual string ProdutoEmpresaReferencia { get; set; } = string.Empty;
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual string TipoItem { get; set; } = string.Empty;
        public virtual string CodigoInterno { get; set; } = string.Empty;
        public virtual string CodigoBarras { get; set; } = string.Empty;
        public virtual string CodigoNCM { get; set; } = string.Empty;
        public virtual string UnidadeMedida { get; set; } = string.Empty;
        public virtual string CodigoContabil { get; set; } = string.Empty;
        /// <summary>
        /// The decimal fields default to 1, not to 0. Total is stored on its own and is not
        /// computed from Preco times Quantidade, although the defaults agree because 1 × 1 = 1.
        /// </summary>
        public virtual decimal Preco { get; set; } = decimal.One;
        public virtual decimal Quantidade { get; set; } = decimal.One;
        public virtual decimal Total { get; set; } = decimal.One;
        public virtual decimal Aliquota { get; set; } = decimal.One;
        public virtual string Tributacao { get; set; } = string.Empty;
        /// <summary>
        /// CsosnCst has no initializer and starts at 0.
        /// </summary>
        public virtual int CsosnCst { get; set; }
    }

    /// <summary>
    /// The overridden getters return fixed values and ignore any value set through the inherited
    /// setters. The decimals return 1, matching the base defaults.
    /// </summary>
    public class InventarioItemDtoNull : InventarioItemDto
    {
        public override string ProdutoEmpresaReferencia => string.Empty;

        public override string Descricao => string.Empty;

        public override string TipoItem => string.Empty;

        public override string CodigoInterno => string.Empty;

        public override string CodigoBarras => string.Empty;

        public override string CodigoNCM => string.Empty;

        public override string UnidadeMedida => string.Empty;

        public override string CodigoContabil => string.Empty;

        public override decimal Preco => decimal.One;

        public override decimal Quantidade => decimal.One;

        public override decimal Total => decimal.One;

        public override decimal Aliquota => decimal.One;

        /// <summary>
        /// CsosnCst is not overridden, so on this type it still reads and writes normally.
        /// </summary>
        public override string Tributacao => string.Empty;
    }
}
