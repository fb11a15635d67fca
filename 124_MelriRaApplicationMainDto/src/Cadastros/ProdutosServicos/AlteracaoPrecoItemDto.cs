/*
 * Carries one item's codes, description and price for a price change; every property starts
 * non-null.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class AlteracaoPrecoItemDto
    {
        public virtual string CodigoInterno { get; set; } = string.Empty;
        public virtual string CodigoBarras { get; set; } = string.Empty;
        public virtual string Descricao { get; set; } = string.Empty;
        /// <summary>
        /// Starts as a PrecoDtoNull instead of null.
        /// </summary>
        public virtual PrecoDto Preco { get; set; } = new PrecoDtoNull();
    }
}
