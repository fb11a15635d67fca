/*
 * Four choices, valued 0 to 3 in declaration order, for which notes produce C170 records or C100
 * with C190 records; each Description holds the readable sentence.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum RegistroC100eC170
    {
        [Description("C170 para notas fiscais de compra e venda com substituição tributária")]
        C170ParaNotasDeCompraEVendaComSubstituicaoTributaria,
        [Description("C170 somente para notas fiscais de compra")]
        C170SomenteParaNotasDeCompra,
        [Description("C170 para todas as notas fiscais")]
        C170ParaTodasAsNotas,
        [Description("C100 e C190 para notas fiscais de emissão própria")]
        C100eC190ParaNotasDeEmissaoPropria,
    }
}
