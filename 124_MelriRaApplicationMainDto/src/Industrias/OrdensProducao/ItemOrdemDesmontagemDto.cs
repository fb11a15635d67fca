/*
 * Represents one line of a disassembly order: the product's reference, description and unit, the
 * stock it was taken from and returned to, and a quantity.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Nullable.Attributes;

namespace MelriRa.Application.Main.Dto.Industrias.OrdensProducao
{
    public class ItemOrdemDesmontagemDto: BaseDto
    {
        [DefaultValue]
        public string ProdutoReferencia { get; set; } = string.Empty;
        [DefaultValue]
        public string ProdutoDescricao { get; set; } = string.Empty;
        [DefaultValue]
        public string UnidadeMedida { get; set; } = string.Empty;
        /// <summary>
        /// Both stock members default to EstoqueDtoNull instances rather than null.
        /// </summary>
        [DefaultValue]
        public EstoqueDto EstoqueUtilizado { get; set; } = new EstoqueDtoNull();
        [DefaultValue]
        public EstoqueDto EstoqueRetornado { get; set; } = new EstoqueDtoNull();
        /// <summary>
        /// This property has no initializer and no attribute, so it starts at 0.
        /// </summary>
        public decimal Quantidade { get; set; }                
    }
}
