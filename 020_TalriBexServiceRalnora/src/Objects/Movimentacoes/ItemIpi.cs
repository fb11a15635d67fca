/*
 * Builds the IPI data for one sale or purchase line item. The base is the row's Valor_Total, the
 * rate is Aliq_Ipi, the value is Val_Ipi_Uni and the base percentage is fixed at 100. The CST
 * comes from the caller, or else from a direction-specific exempt code.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class ItemIpi
    {
        public ItemIpi(Itevendas iteVenda, int? stIpi, int codigoEnquadramentoIpi)
        {
            PercentualBaseCalculo = 100m;
            ValorBaseCalculo = iteVenda.Valor_Total.ToDecimal();
            Percentual = iteVenda.Aliq_Ipi.ToDecimal();
            Valor = iteVenda.Val_Ipi_Uni.ToDecimal();
            // A null stIpi falls back to the outbound exempt code. The purchase constructor uses
            // the inbound exempt code instead.
            CodigoCst = stIpi ?? CstIpi.IpiSaidaIsenta.CodigoCst;
            CodigoEnquadramentoIpi = codigoEnquadramentoIpi;
        }

        public ItemIpi(Itecompras iteCompras, int? stIpi, int codigoEnquadramentoIpi)
        {
            PercentualBaseCalculo = 100m;
            ValorBaseCalculo = iteCompras.Valor_Total.ToDecimal();
            Percentual = iteCompras.Aliq_Ipi.ToDecimal();
            Valor = iteCompras.Val_Ipi_Uni.ToDecimal();
            CodigoCst = stIpi ?? CstIpi.IpiEntradaIsenta.CodigoCst;
            CodigoEnquadramentoIpi = codigoEnquadramentoIpi;
        }

        public decimal PercentualBaseCalculo { get; }

        public decimal ValorBaseCalculo { get; }

        public decimal Percentual { get; }

        public decimal Valor { get; }

        public int CodigoCst { get; }

        public int CodigoEnquadramentoIpi { get; }
    }
}
