/*
 * Which items a price table covers, with explicit values from 0 to 9.
 */
namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Which items a price table covers.
    /// </summary>
    public enum TipoItensTabelaPreco
    {
        Todos = 0,
        Tabela = 1,
        DifierenciadaSelecionados = 2,
        Selecionados = 3,
        TabelaPreco = 4,
        ApenasItensPermitidosPlanoConta = 5,
        DefinidoProdutosServicos = 6,
        DefinirPreco = 7,
        Vista = 8,
        PorItem = 9,
        /// <summary>
        /// TABELA aliases Tabela and shares its value 1, adding no new number.
        /// </summary>
        TABELA = Tabela
    }
}
