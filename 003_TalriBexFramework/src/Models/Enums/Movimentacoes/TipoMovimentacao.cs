/*
 * Commercial movement kinds: documents numbered 1 to 14 each with a label, then alias names and
 * two unlabelled kinds, Ndf at 15 and AjusteEstoque at 16.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoMovimentacao
    {
        [Description("DAV")]
        Dav = 1,
        [Description("DAV-OS")]
        DavOs = 2,
        [Description("Pedido de Compra")]
        PedidoCompra = 3,
        [Description("Nota Fiscal Compra")]
        NotaFiscalCompra = 4,
        [Description("Nota Fiscal Eletrônica de Entrada")]
        NotaFiscalEletronicaEntrada = 5,
        [Description("Cupom Fiscal")]
        CupomFiscal = 6,
        [Description("Pré-Venda")]
        PreVenda = 7,
        [Description("Nota Fiscal de Serviço")]
        NotaFiscalServico = 8,
        [Description("Nota Manual")]
        NotaManual = 9,
        [Description("Nota Fiscal Eletrônica de Saída")]
        NotaFiscalEletronicaSaida = 10,
        [Description("Nota Fiscal Consumidor Eletrônica")]
        NotaFiscalConsumidorEletronica = 11,
        [Description("Cupom Fiscal Eletrônico")]
        CupomFiscalEletronico = 12,
        [Description("Delivery")]
        Delivery = 13,
        [Description("Orçamento")]
        Orcamento = 14,
        /// <summary>
        /// Compra and NfeDeEntrada both equal 4 and Entrada equals 5, so value comparisons treat
        /// them as the same movement; where a value has several names, Enum.ToString may return any
        /// of them.
        /// </summary>
        Compra = NotaFiscalCompra,
        NfeDeEntrada = NotaFiscalCompra,
        Entrada = NotaFiscalEletronicaEntrada,
        Saida = NotaFiscalEletronicaSaida,
        SaidaConsumidor = NotaFiscalConsumidorEletronica,
        Cfe = CupomFiscalEletronico,
        Fmu = CupomFiscal,
        Ndf = 15,
        AjusteEstoque = 16,
    }
}
