/*
 * Builds one item's IPI data from a purchase order line, a sale order line, a purchase item or a
 * sale item. Each constructor takes the line's total value as the calculation base with a fixed
 * 100% base share and copies the IPI rate and value as decimals. The CST comes from stIpi when the
 * caller supplies it; otherwise a purchase or sale default applies.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    public class ItemIpi
    {
        public ItemIpi(ProPedCompra proPedCompra, int? stIpi)
        {
            PercentualBaseCalculo = 100M;
            ValorBaseCalculo = proPedCompra.Valor_Total.ToDecimal();
            Percentual = proPedCompra.Ali_Ipi.ToDecimal();
            Valor = proPedCompra.Valor_Ipi.ToDecimal();
            // Without stIpi, the purchase-side constructors default the CST to 2.
            CodigoCst = stIpi ?? 2;
        }

        public ItemIpi(ProPedVenda proPedVenda, int? stIpi)
        {
            PercentualBaseCalculo = 100M;
            ValorBaseCalculo = proPedVenda.Valor_Total.ToDecimal();
            Percentual = proPedVenda.Ali_Ipi.ToDecimal();
            Valor = proPedVenda.Valor_Ipi.ToDecimal();
            // Without stIpi, the sale-side constructors default the CST to 52.
            CodigoCst = stIpi ?? 52;
        }

        public ItemIpi(IteCompras iteCompra, int? stIpi)
        {
            PercentualBaseCalculo = 100M;
            ValorBaseCalculo = iteCompra.Valor_Total.ToDecimal();
            Percentual = iteCompra.Aliq_Ipi.ToDecimal();
            Valor = iteCompra.Valor_Ipi.ToDecimal();
            CodigoCst = stIpi ?? 2;
        }

        public ItemIpi(IteVendas iteVenda, int? stIpi)
        {
            PercentualBaseCalculo = 100M;
            ValorBaseCalculo = iteVenda.Valor_Total.ToDecimal();
            Percentual = iteVenda.Aliq_Ipi.ToDecimal();
            Valor = iteVenda.Valor_Ipi.ToDecimal();
            CodigoCst = stIpi ?? 52;
            // Only the sale-item constructor reads the enquadramento code; the others leave it 0.
            CodigoEnquadramentoIpi = iteVenda.Codigo_Enquadramento_Ipi.ToInt();
        }

        public decimal PercentualBaseCalculo { get; }
        public decimal ValorBaseCalculo { get; }
        public decimal Percentual { get; }
        public decimal Valor { get; }
        public int CodigoCst { get; }
        public int CodigoEnquadramentoIpi { get; }
    }
}
