/*
 * Classifies inventoried items. The codes run from 0 to 5 and then 8 and 9, so 6 and 7 name
 * nothing.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorDoTipoDeItemInventariado
    {
        Mercadoria = 0,
        MateriaPrima = 1,
        ProdutoIntermediario = 2,
        ProdutoEmFabricacao = 3,
        ProdutoAcabado = 4,
        Embalagem = 5,
        BensEmAlmoxarifado = 8,
        Outros = 9
    }
}
