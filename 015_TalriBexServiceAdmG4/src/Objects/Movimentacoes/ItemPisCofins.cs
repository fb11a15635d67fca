/*
 * Builds a read-only snapshot of one tax group, Pis or Cofins, for a single item, taken from any
 * of six item record types. Each constructor picks its record's Pis or Cofins columns, converts
 * them with ToDecimal and ToInt, and passes them by position to SetarPisCofins, the only place the
 * nine properties are assigned. The setters are private, so the values cannot change after
 * construction. Some record types supply no substitution values, and their constructors pass
 * literal zeros instead.
 */
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Types;

using static TalriBex.Framework.Helpers.HelperExtensions;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    public class ItemPisCofins
    {
        /// <summary>
        /// Any tipoPisCofins other than Pis, not only Cofins, goes to the else branch and reads the
        /// Cofins columns. Every constructor below uses the same test.
        /// </summary>
        public ItemPisCofins(IteCompras iteCompra, TipoPisCofins tipoPisCofins)
        {
            if (tipoPisCofins == TipoPisCofins.Pis)
            {
                // Argument order must match SetarPisCofins exactly. Eight of its nine parameters
                // are decimal, so swapping two of them, such as the rate and the base rate, still
                // compiles but stores the wrong values.
                SetarPisCofins(iteCompra.Pis_Valor_Bc.ToDecimal(), iteCompra.Pis_Aliq.ToDecimal(), iteCompra.Pis_Base.ToDecimal(),
                    iteCompra.Tot_Pis.ToDecimal(), iteCompra.Pis_Valor_Bc_St.ToDecimal(), iteCompra.Pis_Sub_Aliq.ToDecimal(),
                    iteCompra.Pis_Sub_Base.ToDecimal(), iteCompra.Tot_Pis_Sub.ToDecimal(), iteCompra.Pis_St.ToInt());
            }
            else
            {
                SetarPisCofins(iteCompra.Cofins_Valor_Bc.ToDecimal(), iteCompra.Cofins_Aliq.ToDecimal(), iteCompra.Cofins_Base.ToDecimal(),
                    iteCompra.Tot_Cofins.ToDecimal(), iteCompra.Cofins_Valor_Bc_St.ToDecimal(), iteCompra.Cofins_Sub_Aliq.ToDecimal(),
                    iteCompra.Cofins_Sub_Base.ToDecimal(), iteCompra.Tot_Cofins_Sub.ToDecimal(), iteCompra.Cofins_St.ToInt());
            }
        }

        public ItemPisCofins(IteVendas iteVenda, TipoPisCofins tipoPisCofins)
        {
            if (tipoPisCofins == TipoPisCofins.Pis)
            {
                SetarPisCofins(iteVenda.Pis_Valor_Bc.ToDecimal(), iteVenda.Pis_Aliq.ToDecimal(), iteVenda.Pis_Base.ToDecimal(),
                    iteVenda.Tot_Pis.ToDecimal(), iteVenda.Pis_Valor_Bc_St.ToDecimal(), iteVenda.Pis_Sub_Aliq.ToDecimal(),
                    iteVenda.Pis_Sub_Base.ToDecimal(), iteVenda.Tot_Pis_Sub.ToDecimal(), iteVenda.Pis_St.ToInt());
            }
            else
            {
                SetarPisCofins(iteVenda.Cofins_Valor_Bc.ToDecimal(), iteVenda.Cofins_Aliq.ToDecimal(), iteVenda.Cofins_Base.ToDecimal(),
                    iteVenda.Tot_Cofins.ToDecimal(), iteVenda.Cofins_Valor_Bc_St.ToDecimal(), iteVenda.Cofins_Sub_Aliq.ToDecimal(),
                    iteVenda.Cofins_Sub_Base.ToDecimal(), iteVenda.Tot_Cofins_Sub.ToDecimal(), iteVenda.Cofins_St.ToInt());
            }
        }
        /// <summary>
        /// Service items pass a literal 0 for valorBaseCalculoSt, so ValorBaseCalculoSt is always
        /// zero for them. The other substitution rate, base rate and value still come from the
        /// record.
        /// </summary>
        public ItemPisCofins(IteServico iteServico, TipoPisCofins tipoPisCofins)
        {
            if (tipoPisCofins == TipoPisCofins.Pis)
            {
                SetarPisCofins(iteServico.Pis_Valor_Bc.ToDecimal(), iteServico.Pis_Aliq.ToDecimal(), iteServico.Pis_Base.ToDecimal(), 
                    iteServico.Tot_Pis.ToDecimal(), 0, iteServico.Pis_Sub_Aliq.ToDecimal(), iteServico.Pis_Sub_Base.ToDecimal(), 
                    iteServico.Tot_Pis_Sub.ToDecimal(), iteServico.Pis_St.ToInt());
            }
            else
            {
                SetarPisCofins(iteServico.Cofins_Valor_Bc.ToDecimal(), iteServico.Cofins_Aliq.ToDecimal(), iteServico.Cofins_Base.ToDecimal(),
                    iteServico.Tot_Cofins.ToDecimal(), 0, iteServico.Cofins_Sub_Aliq.ToDecimal(), iteServico.Cofins_Sub_Base.ToDecimal(),
                    iteServico.Tot_Cofins_Sub.ToDecimal(), iteServico.Cofins_St.ToInt());
            }
        }
        /// <summary>
        /// All four substitution arguments are literal zeros here. Only the base value, rate, base
        /// rate, value and CST code are read, so ValorBaseCalculoSt, PercentualSt,
        /// PercentualBaseCalculoSt and ValorSt end up 0 for either tax.
        /// </summary>
        public ItemPisCofins(IteVendas_Nfce iteVendaNfce, TipoPisCofins tipoPisCofins)
        {
            if (tipoPisCofins == TipoPisCofins.Pis)
            {
                SetarPisCofins(iteVendaNfce.Pis_Valor_Bc.ToDecimal(), iteVendaNfce.Pis_Aliq.ToDecimal(), iteVendaNfce.Pis_Base.ToDecimal(),
                    iteVendaNfce.Tot_Pis.ToDecimal(), 0, 0, 0, 0, iteVendaNfce.Pis_St.ToInt());
            }
            else
            {
                SetarPisCofins(iteVendaNfce.Cofins_Valor_Bc.ToDecimal(), iteVendaNfce.Cofins_Aliq.ToDecimal(), iteVendaNfce.Cofins_Base.ToDecimal(),
                    iteVendaNfce.Tot_Cofins.ToDecimal(), 0, 0, 0, 0, iteVendaNfce.Cofins_St.ToInt());
            }
        }
        /// <summary>
        /// Reads the same columns as the IteVendas constructor, including the substitution base
        /// value.
        /// </summary>
        public ItemPisCofins(Itevendas_Ecf itevendaEcf, TipoPisCofins tipoPisCofins)
        {
            if (tipoPisCofins == TipoPisCofins.Pis)
            {
                SetarPisCofins(itevendaEcf.Pis_Valor_Bc.ToDecimal(), itevendaEcf.Pis_Aliq.ToDecimal(), itevendaEcf.Pis_Base.ToDecimal(),
                    itevendaEcf.Tot_Pis.ToDecimal(), itevendaEcf.Pis_Valor_Bc_St.ToDecimal(), itevendaEcf.Pis_Sub_Aliq.ToDecimal(),
                    itevendaEcf.Pis_Sub_Base.ToDecimal(), itevendaEcf.Tot_Pis_Sub.ToDecimal(), itevendaEcf.Pis_St.ToInt());
            }
            else
            {
                SetarPisCofins(itevendaEcf.Cofins_Valor_Bc.ToDecimal(), itevendaEcf.Cofins_Aliq.ToDecimal(), itevendaEcf.Cofins_Base.ToDecimal(),
                    itevendaEcf.Tot_Cofins.ToDecimal(), itevendaEcf.Cofins_Valor_Bc_St.ToDecimal(), itevendaEcf.Cofins_Sub_Aliq.ToDecimal(),
                    itevendaEcf.Cofins_Sub_Base.ToDecimal(), itevendaEcf.Tot_Cofins_Sub.ToDecimal(), itevendaEcf.Cofins_St.ToInt());
            }
        }
        /// <summary>
        /// Mirrors the IteServico constructor, with 0 in the valorBaseCalculoSt position.
        /// </summary>
        public ItemPisCofins(IteServico_Ecf iteServicoEcf, TipoPisCofins tipoPisCofins)
        {
            if (tipoPisCofins == TipoPisCofins.Pis)
            {
                SetarPisCofins(iteServicoEcf.Pis_Valor_Bc.ToDecimal(), iteServicoEcf.Pis_Aliq.ToDecimal(), iteServicoEcf.Pis_Base.ToDecimal(),
                    iteServicoEcf.Tot_Pis.ToDecimal(), 0, iteServicoEcf.Pis_Sub_Aliq.ToDecimal(), iteServicoEcf.Pis_Sub_Base.ToDecimal(),
                    iteServicoEcf.Tot_Pis_Sub.ToDecimal(), iteServicoEcf.Pis_St.ToInt());
            }
            else
            {
                SetarPisCofins(iteServicoEcf.Cofins_Valor_Bc.ToDecimal(), iteServicoEcf.Cofins_Aliq.ToDecimal(), iteServicoEcf.Cofins_Base.ToDecimal(),
                    iteServicoEcf.Tot_Cofins.ToDecimal(), 0, iteServicoEcf.Cofins_Sub_Aliq.ToDecimal(), iteServicoEcf.Cofins_Sub_Base.ToDecimal(),
                    iteServicoEcf.Tot_Cofins_Sub.ToDecimal(), iteServicoEcf.Cofins_St.ToInt());
            }
        }

        /// <summary>
        /// Copies its arguments into the properties one to one, in parameter order. It does no
        /// calculation, so Valor is whatever total the record held, not the base times the rate. It
        /// is private and called only from the constructors, so it is the single write path for
        /// this object.
        /// </summary>
        private void SetarPisCofins(decimal valorBaseCalculo, decimal percentual, decimal percentualBaseCalculo, decimal valor, 
            decimal valorBaseCalculoSt, decimal percentualSt, decimal percentualBaseCalculoSt, decimal valorSt, int codigoCst)
        {
            ValorBaseCalculo = valorBaseCalculo;
            Percentual = percentual;
            PercentualBaseCalculo = percentualBaseCalculo;
            Valor = valor;
            ValorBaseCalculoSt = valorBaseCalculoSt;
            PercentualSt = percentualSt;
            PercentualBaseCalculoSt = percentualBaseCalculoSt;
            ValorSt = valorSt;
            // CodigoCst is the only value converted with ToInt, from the record's Pis_St or
            // Cofins_St column. All the others go through ToDecimal.
            CodigoCst = codigoCst;
        }

        /// <summary>
        /// Callers can read these properties through their public getters, but only SetarPisCofins
        /// assigns them.
        /// </summary>
        public decimal ValorBaseCalculo { get; private set; }
        public decimal Percentual { get; private set; }
        public decimal PercentualBaseCalculo { get; private set; }
        public decimal Valor { get; private set; }
        /// <summary>
        /// These four St properties hold the substitution group. They are zero wherever the source
        /// constructor passed literal zeros.
        /// </summary>
        public decimal ValorBaseCalculoSt { get; private set; }
        public decimal PercentualSt { get; private set; }
        public decimal PercentualBaseCalculoSt { get; private set; }
        public decimal ValorSt { get; private set; }
        public int CodigoCst { get; private set; }
    }
}
