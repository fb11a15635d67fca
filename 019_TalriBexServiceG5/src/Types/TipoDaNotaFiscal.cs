/*
 * Note kinds numbered 1 to 11 from Venda to Retorno, then Normal at 99 and Entrada at 100.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum TipoDaNotaFiscal
    {
        Venda = 1,
        Transferencia,
        Devolucao,
        RemessaEmConsignacao,
        Remessa,
        Importacao,
        Exportacao,
        Suframa,
        Nfp,
        Compra,
        Retorno,
        Normal = 99,
        Entrada = 100
    }
}
