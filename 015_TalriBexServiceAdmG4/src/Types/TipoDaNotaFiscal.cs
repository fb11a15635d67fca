/*
 * Types are numbered 1 to 11, then Normal at 99, so zero, the default, matches no member.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public enum TipoDaNotaFiscal
    {
        Venda = 1,
        Transferencia = 2,
        Devolucao = 3,
        RemessaEmConsignacao = 4,
        Remessa = 5,
        Importacao = 6,
        Exportacao = 7,
        Suframa = 8,
        Nfp = 9,
        Compra = 10,
        Retorno = 11,
        Normal = 99,
    }
}
