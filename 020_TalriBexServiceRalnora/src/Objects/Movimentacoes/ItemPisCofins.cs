/*
 * Holds either the PIS or the COFINS block of one line item, never both, so covering both taxes
 * takes two instances. Each constructor reads the Pis_ columns when asked for PIS and the Cofins_
 * columns otherwise. Both paths feed SetarPisCofins, which assigns all nine properties. The base
 * percentages are fixed at 100 and are never taken from the row.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Models.Enums;
using TalriBex.ServiceRalnora.Types;

namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class ItemPisCofins
    {
        public ItemPisCofins(Itevendas iteVenda, TipoPisCofins tipoPisCofins)
        {
            // Only PIS is tested explicitly, so any other TipoPisCofins value falls through to the
            // COFINS columns.
            if (tipoPisCofins == TipoPisCofins.PIS)
            {
                SetarPisCofins(
                    valorBaseCalculo: iteVenda.Pis_Base.ToDecimal(),
                    percentual: iteVenda.Pis_Aliq.ToDecimal(),
                    percentualBaseCalculo: 100m,
                    valor: iteVenda.Pis_Tot.ToDecimal(),
                    valorBaseCalculoSt: iteVenda.Pis_Sub_Base.ToDecimal(),
                    percentualSt: iteVenda.Pis_Sub_Aliq.ToDecimal(),
                    percentualBaseCalculoSt: 100m,
                    valorSt: iteVenda.Pis_Sub_Tot.ToDecimal(),
                    codigoCst: iteVenda.Pis_St.ToInt()
                );

                // Without this return, the COFINS call below would overwrite every PIS value just
                // assigned.
                return;
            }

            SetarPisCofins(
                valorBaseCalculo: iteVenda.Cofins_Base.ToDecimal(),
                percentual: iteVenda.Cofins_Aliq.ToDecimal(),
                percentualBaseCalculo: 100m,
                valor: iteVenda.Cofins_Tot.ToDecimal(),
                valorBaseCalculoSt: iteVenda.Cofins_Sub_Base.ToDecimal(),
                percentualSt: iteVenda.Cofins_Sub_Aliq.ToDecimal(),
                percentualBaseCalculoSt: 100m,
                valorSt: iteVenda.Cofins_Sub_Tot.ToDecimal(),
                codigoCst: iteVenda.Cofins_St.ToInt()
            );
        }

        /// <summary>
        /// Mirrors the sale constructor field for field, reading the same column names from the
        /// purchase row.
        /// </summary>
        public ItemPisCofins(Itecompras iteCompras, TipoPisCofins tipoPisCofins)
        {
            if (tipoPisCofins == TipoPisCofins.PIS)
            {
                SetarPisCofins(
                    valorBaseCalculo: iteCompras.Pis_Base.ToDecimal(),
                    percentual: iteCompras.Pis_Aliq.ToDecimal(),
                    percentualBaseCalculo: 100m,
                    valor: iteCompras.Pis_Tot.ToDecimal(),
                    valorBaseCalculoSt: iteCompras.Pis_Sub_Base.ToDecimal(),
                    percentualSt: iteCompras.Pis_Sub_Aliq.ToDecimal(),
                    percentualBaseCalculoSt: 100m,
                    valorSt: iteCompras.Pis_Sub_Tot.ToDecimal(),
                    codigoCst: iteCompras.Pis_St.ToInt()
                );

                return;
            }

            SetarPisCofins(
                valorBaseCalculo: iteCompras.Cofins_Base.ToDecimal(),
                percentual: iteCompras.Cofins_Aliq.ToDecimal(),
                percentualBaseCalculo: 100m,
                valor: iteCompras.Cofins_Tot.ToDecimal(),
                valorBaseCalculoSt: iteCompras.Cofins_Sub_Base.ToDecimal(),
                percentualSt: iteCompras.Cofins_Sub_Aliq.ToDecimal(),
                percentualBaseCalculoSt: 100m,
                valorSt: iteCompras.Cofins_Sub_Tot.ToDecimal(),
                codigoCst: iteCompras.Cofins_St.ToInt()
            );
        }

        /// <summary>
        /// This is the single place where the properties are written. Each construction therefore
        /// sets all nine of them exactly once, through one path.
        /// </summary>
        private void SetarPisCofins(decimal valorBaseCalculo, decimal percentual,
            decimal percentualBaseCalculo, decimal valor, decimal valorBaseCalculoSt,
            decimal percentualSt, decimal percentualBaseCalculoSt, decimal valorSt, int codigoCst)
        {
            ValorBaseCalculo = valorBaseCalculo;
            Percentual = percentual;
            PercentualBaseCalculo = percentualBaseCalculo;
            Valor = valor;
            ValorBaseCalculoSt = valorBaseCalculoSt;
            PercentualSt = percentualSt;
            PercentualBaseCalculoSt = percentualBaseCalculoSt;
            ValorSt = valorSt;
            CodigoCst = codigoCst;
        }

        /// <summary>
        /// The setters are private, so only SetarPisCofins writes these properties, and they do not
        /// change after construction.
        /// </summary>
        public decimal ValorBaseCalculo { get; private set; }
        public decimal Percentual { get; private set; }
        public decimal PercentualBaseCalculo { get; private set; }
        public decimal Valor { get; private set; }
        public decimal ValorBaseCalculoSt { get; private set; }
        public decimal PercentualSt { get; private set; }
        public decimal PercentualBaseCalculoSt { get; private set; }
        public decimal ValorSt { get; private set; }
        public int CodigoCst { get; private set; }
    }
}
