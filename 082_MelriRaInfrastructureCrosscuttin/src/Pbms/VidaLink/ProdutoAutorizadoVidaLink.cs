/*
 * Parses one fixed-width VidaLink product line into a ProdutoAutorizado. It reads the barcode,
 * quantity, prices and percentages by position, then derives the unit price and the repasse total.
 */
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink
{
    public class ProdutoAutorizadoVidaLink : ProdutoAutorizado
    {
        public ProdutoAutorizadoVidaLink(string linha)
        {
            // Needs at least 67 characters. A shorter line makes Substring throw
            // ArgumentOutOfRangeException.
            CodigoBarras = linha.Substring(0, 13);
            Quantidade = linha.Substring(13, 2).ToInt();
            // Each seven-digit money field gets a comma before its last two digits, so "0012345"
            // becomes "00123,45" before the ToDecimal helper converts it.
            PrecoMaximoConsumidor = linha.Substring(15, 7).Insert(5, ",").ToDecimal(2);
            PrecoVenda = linha.Substring(22, 7).Insert(5, ",").ToDecimal(2);
            PrecoClienteAVista = linha.Substring(29, 7).Insert(5, ",").ToDecimal(2);
            PrecoClienteAReceber = linha.Substring(36, 7).Insert(5, ",").ToDecimal(2);
            Subsidio = linha.Substring(43, 7).Insert(5, ",").ToDecimal(2);
            Reembolso = linha.Substring(50, 7).Insert(5, ",").ToDecimal(2);
            PercentualDescontoReposicao = linha.Substring(57, 5).Insert(5, ",").ToDecimal(2);
            PercentualComissaoReposicao = linha.Substring(62, 5).Insert(5, ",").ToDecimal(2);
            PrecoUnitario = PrecoVenda;
            // Repasse is the amount to receive plus the subsidy plus the reimbursement, for
            // example 10.00 + 2.50 + 1.25 = 13.75.
            Repasse = PrecoClienteAReceber + Subsidio + Reembolso;
        }

        public decimal PrecoMaximoConsumidor { get; protected set; }
        public decimal PrecoVenda { get; protected set; }
        public decimal PrecoClienteAVista { get; protected set; }
        public decimal PrecoClienteAReceber { get; protected set; }
        public decimal Subsidio { get; protected set; }
        public decimal Reembolso { get; protected set; }
        public decimal PercentualDescontoReposicao { get; protected set; }
        public decimal PercentualComissaoReposicao { get; protected set; }
    }
}
