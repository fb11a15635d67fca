/*
 * Kinds of file shared over WhatsApp. Explicit values run from 0 to 31, and two alias members
 * share the values of others.
 */
namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of file shared over WhatsApp.
    /// </summary>
    public enum TipoArquivoWhatsApp
    {
        Pdf = 0,
        /// <summary>
        /// PDF shares 0 with Pdf, so both names parse to the same value, and which name ToString
        /// gives for 0 is not defined.
        /// </summary>
        PDF = Pdf,
        DemonstrativoConsumo = 1,
        Sefaz = 2,
        DanfeNfce = 3,
        Boletos = 4,
        TipoArquivoAdicional = 5,
        DOCUMENTO = 6,
        Imagem = 7,
        /// <summary>
        /// BOLETO (8) is its own value, not an alias of Boletos (4).
        /// </summary>
        BOLETO = 8,
        PreVenda = 9,
        OrdemServico = 10,
        PedidoCompra = 11,
        Orcamento = 12,
        NotaFiscalVenda = 13,
        Extrato = 14,
        Nfse = 15,
        RegimeVenda = 16,
        Produto = 17,
        Recibo = 18,
        RelatorioCSV = 19,
        MImagemPersonalizadoComTexto = 20,
        /// <summary>
        /// Documento aliases DOCUMENTO (6). Texto_Plano needs its explicit 21: implicit numbering
        /// would give it 7 and clash with Imagem.
        /// </summary>
        Documento = DOCUMENTO,
        Texto_Plano = 21,
        Vacinacao_Animal = 22,
        Consulta_Animal = 23,
        Cashback = 24,
        ExtratoHospedagem = 25,
        ResumoHospedagem = 26,
        ComprovanteReservaHospedagem = 27,
        DacteOutrosServicos = 28,
        Dacte = 29,
        FATURA_FISCAL = 30,
        Contrato = 31
    }
}
