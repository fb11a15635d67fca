/*
 * Item kinds valued 0 to 10 by position, with MercadoriaParaRevenda as 0, plus Outras fixed at 99.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDoItem
    {
        MercadoriaParaRevenda,
        MateriaPrima,
        Embalagem,
        ProdutoEmProcesso,
        ProdutoAcabado,
        Subproduto,
        ProdutoIntermediario,
        MaterialDeUsoEConsumo,
        AtivoImobilizado,
        Servicos,
        OutrosInsumos,
        Outras = 99
    }
}
