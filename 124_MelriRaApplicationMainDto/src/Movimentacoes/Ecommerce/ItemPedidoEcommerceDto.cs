using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Ecommerce
{
    /// <summary>
    /// An item of an online store's order: the product by the system's id (and grid line and
    /// column), its quantity and price.
    /// </summary>
    public class ItemPedidoEcommerceDto
    {
        public virtual decimal Quantidade { get; set; }
        public virtual decimal Preco { get; set; }
        public virtual string IdSistemaProduto { get; set; } = string.Empty;
        public virtual string CodigoInterno { get; set; } = string.Empty;
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual string GradeLinhaReferencia { get; set; } = string.Empty;
        public virtual string GradeColunaReferencia { get; set; } = string.Empty;

        /// <summary>
        /// The item's total: quantity times price.
        /// </summary>
        public virtual decimal Total => Quantidade * Preco;
    }
}
