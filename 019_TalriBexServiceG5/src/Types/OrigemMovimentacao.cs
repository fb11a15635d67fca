/*
 * Lists where a source-system movement was made; the members have no explicit numbers, so each
 * value is its position from zero: PreVenda is 0, Orcamento 1 and MesaContaCliente 28.
 */
namespace TalriBex.ServiceG5.Types
{
    /// <summary>
    /// Where a movement of the source system was made.
    /// </summary>
    public enum OrigemMovimentacao
    {
        /// <summary>
        /// Inserting, removing or reordering a member here shifts the number of every member after
        /// it.
        /// </summary>
        PreVenda,
        Orcamento,
        CupomFiscal,
        NotaFiscalConsumidor,
        Transferencia,
        Devolucao,
        Venda,
        Compra,
        NotaFiscal,
        Lmc,
        Pdv,
        Servico,
        LmcVenda,
        PdvVenda,
        VendaEcf,
        Ecf,
        Ordem,
        Dav,
        DavOr,
        PedidoCompra,
        NotaFiscalCompra,
        OrdemProducao,
        NotaFiscalServico,
        NotaFiscalManual,
        Nfce,
        CupomFiscalEletronico,
        CupomFiscalEletronicoSat,
        DavOs,
        MesaContaCliente
    }
}
