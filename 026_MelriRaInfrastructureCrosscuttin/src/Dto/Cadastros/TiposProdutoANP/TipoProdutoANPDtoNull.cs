namespace MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposProdutoANP
{
    /// <summary>
    /// No ANP product.
    /// </summary>
    public class TipoProdutoANPDtoNull : TipoProdutoANPDto
    {
    }
}
