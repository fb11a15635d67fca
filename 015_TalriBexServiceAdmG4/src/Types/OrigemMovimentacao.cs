namespace TalriBex.ServiceAdmG4.Types
{
    /// <summary>
    /// Each origin keeps an explicit integer code starting at 1, so zero matches no member.
    /// </summary>
    public enum OrigemMovimentacao
    {
        /// <summary>
        /// Documentos para entrega futura
        /// </summary>
        Dav = 1,

        /// <summary>
        /// Ordem de Serviço
        /// </summary>
        DavOs = 2,

        /// <summary>
        /// Pedidos interno de compras
        /// </summary>
        PedidoDeCompra = 3,

        /// <summary>
        /// Compras de produtos de revendas e materiais de consumo
        /// </summary>
        Compra = 4,

        /// <summary>
        /// NF-e entrada
        /// </summary>
        NotaFiscalEletronicaEntrada = 5,

        /// <summary>
        /// Cupom fiscal
        /// </summary>
        CupomFiscal = 6,

        /// <summary>
        /// Vendas antecipadas/separadas que ainda não foram efetivadas garantindo direitos do cliente
        /// </summary>
        PreVenda = 7,

        /// <summary>
        /// Prestação de serviços
        /// </summary>
        NotaFiscalDeServico = 8,

        /// <summary>
        /// Entrada avulsa
        /// </summary>
        NotaFiscalManual = 9,

        /// <summary>
        /// NF-e saída
        /// </summary>
        NotaFiscalEletronicaSaida = 10,
        /// <summary>
        /// This member has no summary; it is the only origin above the NF-e pair, numbered 11.
        /// </summary>
        NotaFiscalDeVendaConsumidorFinal = 11,
        DAV = 12,
        NotaCompra = 13,
        NotaCompraEletronica = 14,
        NotaConsumidorEletronica = 15,
        NotaEletronica = 16,
        NotaFiscalDeCompra = 17,
        NotaFiscalDeVenda = 18,
        NotaManual = 19,
        NotaServico = 20,
        OrdemServico = 21,
        PedidoCompra = 22,
        Producao = 23,
        RetOcorrenciaICMS = 24,
        RetOcorrenciaICMSSt = 25,
        RetOcorrenciaIPI = 26,
        RetOcorrenciaPisCofins = 27,
        RetOcorrenciaPisCofinsSt = 28,
        Transferencia = 29,
        VendaAPrazo = 30,
        VendaRapida = 31
    }
}
