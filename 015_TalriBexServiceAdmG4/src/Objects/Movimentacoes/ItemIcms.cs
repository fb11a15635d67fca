/*
 * Normalizes ICMS data for one line item into a single read-only shape from four item records:
 * purchase, sale, NFC-e sale and ECF sale. Each constructor parses the CSOSN and CST text codes
 * into integers, takes the first character of each as the goods-origin code, and converts the
 * stored amounts and rates to decimals. Every constructor fixes both calculation modalities to
 * margin-value-added and both base percentages to 100. The constructors differ in how they default
 * missing codes and in which optional fields they fill (internal rate, deferral, CEST, MVA).
 * Fields a source does not set stay zero or null.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    public class ItemIcms
    {
        public ItemIcms(IteCompras iteCompra)
        {
            // The CSOSN is used only when it is non-empty and all digits after special characters
            // are removed; otherwise the default "102" applies. For example, "0101" gives 101, and
            // null gives 102.
            CodigoCsosn = (iteCompra.Csosn.IsNotNullOrEmpty() && iteCompra.Csosn.RetirarCaracterEspecial().All(char.IsDigit)
                        ? iteCompra.Csosn.RetirarCaracterEspecial()
                        : "102").ToInt();
            // The origin is the first character of the raw CSOSN, but only when the CSOSN has
            // exactly 4 characters and the cleaned St is all digits. For example, "2102" gives 2,
            // and "102" gives 0.
            OrigemMercadoriaCsosn = iteCompra.Csosn.IsNotNullOrEmpty() && iteCompra.Csosn.Length == 4 && iteCompra.St.RetirarCaracterEspecial().All(char.IsDigit) ? iteCompra.Csosn.Substring(0, 1).ToInt() : 0;
            // A missing or non-numeric St falls back to CST 40.
            CodigoCst = (iteCompra.St.IsNotNullOrEmpty() && iteCompra.St.RetirarCaracterEspecial().All(char.IsDigit) ? iteCompra.St.RetirarCaracterEspecial() : "40").ToInt();
            // The origin reads the first character of the raw St, not the cleaned one. For
            // example, "040" gives 0.
            OrigemMercadoriaCst = iteCompra.St.IsNotNullOrEmpty() && iteCompra.St.RetirarCaracterEspecial().All(char.IsDigit) ? iteCompra.St.Substring(0, 1).ToInt() : 0;
            ModalidadeBaseCalculo = ModalidadeBaseCalculo.MargemValorAgregado;
            ValorBaseCalculo = iteCompra.Base_Cal_Icms.ToDecimal();
            Percentual = iteCompra.Aliq_Icms.ToDecimal();
            PercentualReducao = iteCompra.Reducao.ToDecimal();
            PercentualBaseIcms = 100M;
            Valor = iteCompra.Valor_Icms.ToDecimal();
            ModalidadeBaseCalculoSt = ModalidadeBaseCalculoSt.MargemValorAgregado;
            ValorSt = iteCompra.Valor_Icms_Sub.ToDecimal();
            PercentualMva = iteCompra.Margem.ToDecimal();
            PercentualBaseCalculoSt = 100M;
        }

        public ItemIcms(IteVendas iteVenda)
        {
            // Sale items get no CSOSN default; the text is parsed directly.
            CodigoCsosn = iteVenda.Csosn.ToInt();
            OrigemMercadoriaCsosn = iteVenda.Csosn.IsNotNullOrEmpty() ? iteVenda.Csosn.Substring(0, 1).ToInt() : 0;
            // Whitespace is stripped before the emptiness check, and an empty result falls back to
            // CST 40.
            var st = iteVenda.St.RemoverEspacosEmBranco();
            CodigoCst = (st.IsNotNullOrEmpty() ? st : "40").ToInt();
            // The check uses the stripped St, but the origin digit comes from the first character
            // of the unstripped value.
            OrigemMercadoriaCst = iteVenda.St.RemoverEspacosEmBranco().IsNotNullOrEmpty() ? iteVenda.St.Substring(0, 1).ToInt() : 0;
            ModalidadeBaseCalculo = ModalidadeBaseCalculo.MargemValorAgregado;
            ValorBaseCalculo = iteVenda.Base_Cal_Icms.ToDecimal();
            Percentual = iteVenda.Aliq_Icms.ToDecimal();
            PercentualReducao = iteVenda.Reducao.ToDecimal();
            PercentualBaseIcms = 100M;
            Valor = iteVenda.Valor_Icms.ToDecimal();
            ModalidadeBaseCalculoSt = ModalidadeBaseCalculoSt.MargemValorAgregado;
            ValorSt = iteVenda.Valor_Icms_Sub.ToDecimal();
            PercentualMva = iteVenda.Margem.ToDecimal();
            PercentualBaseCalculoSt = 100M;
            PercentualDiferimento = iteVenda.Percentual_Diferimento.ToDecimal();
            ValorDiferimento = iteVenda.Valor_Diferimento.ToDecimal();
            Cest = iteVenda.Cest;
        }

        public ItemIcms(IteVendas_Nfce iteVendaNfce)
        {
            CodigoCsosn = iteVendaNfce.Csosn.ToInt();
            OrigemMercadoriaCsosn = iteVendaNfce.Csosn.IsNotNullOrEmpty() ? iteVendaNfce.Csosn.Substring(0, 1).ToInt() : 0;
            // NFC-e items get no defaults for CSOSN or CST; both are parsed directly.
            CodigoCst = iteVendaNfce.St.ToInt();
            OrigemMercadoriaCst = iteVendaNfce.St.IsNotNullOrEmpty() ? iteVendaNfce.St.Substring(0, 1).ToInt() : 0;
            ModalidadeBaseCalculo = ModalidadeBaseCalculo.MargemValorAgregado;
            ValorBaseCalculo = iteVendaNfce.Base_Icms.ToDecimal();
            Percentual = iteVendaNfce.Icms.ToDecimal();
            // Only the NFC-e and ECF constructors fill PercentualInterno; the other two leave it
            // 0.
            PercentualInterno = iteVendaNfce.AliqI.ToDecimal();
            PercentualReducao = iteVendaNfce.Icms_Red.ToDecimal();
            PercentualBaseIcms = 100M;
            Valor = iteVendaNfce.Tot_Icms.ToDecimal();
            ModalidadeBaseCalculoSt = ModalidadeBaseCalculoSt.MargemValorAgregado;
            ValorSt = iteVendaNfce.Tot_Icms_Sub.ToDecimal();
            // The NFC-e record's margin is not read, so MVA is always 0 for these items.
            PercentualMva = 0m;
            PercentualBaseCalculoSt = 100M;
        }

        public ItemIcms(Itevendas_Ecf itevendaEcf)
        {
            // The "0102" fallback applies only when the stripped CSOSN is null, not when it is
            // empty. When it applies, it parses to 102 and gives origin 0.
            CodigoCsosn = (itevendaEcf.Csosn.RemoverEspacosEmBranco() ?? "0102").ToInt();
            OrigemMercadoriaCsosn = itevendaEcf.Csosn.RemoverEspacosEmBranco().IsNotNullOrEmpty() ?
                (itevendaEcf.Csosn.RemoverEspacosEmBranco() ?? "0102").Substring(0, 1).ToInt() : 0;
            // The "040" fallback likewise applies only on a null result and gives CST 40 with
            // origin 0.
            CodigoCst = (itevendaEcf.St.RemoverEspacosEmBranco() ?? "040").ToInt();
            OrigemMercadoriaCst = itevendaEcf.St.RemoverEspacosEmBranco().IsNotNullOrEmpty() ?
                (itevendaEcf.St.RemoverEspacosEmBranco() ?? "040").Substring(0, 1).ToInt() : 0;
            ModalidadeBaseCalculo = ModalidadeBaseCalculo.MargemValorAgregado;
            ValorBaseCalculo = itevendaEcf.Base_Cal_Icms.ToDecimal();
            Percentual = itevendaEcf.Aliq_Icms.ToDecimal();
            PercentualInterno = itevendaEcf.AliqI.ToDecimal();
            PercentualReducao = itevendaEcf.Reducao.ToDecimal();
            PercentualBaseIcms = 100M;
            Valor = itevendaEcf.Valor_Icms.ToDecimal();
            ModalidadeBaseCalculoSt = ModalidadeBaseCalculoSt.MargemValorAgregado;
            ValorSt = itevendaEcf.Valor_Icms_Sub.ToDecimal();
            PercentualMva = itevendaEcf.Margem.ToDecimal();
            PercentualBaseCalculoSt = 100M;
            // Deferral fields and CEST are filled only by the sale and ECF constructors and stay 0
            // or null for purchase and NFC-e items.
            PercentualDiferimento = itevendaEcf.Percentual_Diferimento.ToDecimal();
            ValorDiferimento = itevendaEcf.Valor_Diferimento.ToDecimal();
            Cest = itevendaEcf.Cest;
        }

        /// <summary>
        /// Somente para Optante do simples nacional
        /// </summary>
        public int CodigoCsosn { get; }
        /// <summary>
        /// Somente para Optante do simples nacional
        /// </summary>
        public int OrigemMercadoriaCsosn { get; }
        public int CodigoCst { get; }
        public int OrigemMercadoriaCst { get; }
        public ModalidadeBaseCalculo ModalidadeBaseCalculo { get; }
        public decimal ValorBaseCalculo { get; }
        public decimal Percentual { get; }
        public decimal PercentualInterno { get; }
        public decimal PercentualReducao { get; }
        public decimal PercentualBaseIcms { get; }
        public decimal Valor { get; }
        public ModalidadeBaseCalculoSt ModalidadeBaseCalculoSt { get; }
        public decimal ValorSt { get; }
        public decimal PercentualMva { get; }
        public decimal PercentualBaseCalculoSt { get; }
        public decimal PercentualDiferimento { get; }
        public decimal ValorDiferimento { get; }
        /// <summary>
        /// CEST
        /// </summary>
        public string Cest { get; }
    }
}
