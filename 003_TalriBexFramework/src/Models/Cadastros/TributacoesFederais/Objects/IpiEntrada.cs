/*
 * IPI rules for Entrada. An unknown CST, or a taxed/other CST with no usable rate or unit value,
 * becomes the Entrada exempt code. The base keeps rates and unit values only for the CSTs these
 * checks accept.
 */
using TalriBex.Framework.Models.Enums.TributacoesFederais;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects
{
    public class IpiEntrada : Ipi
    {
        public IpiEntrada(TipoCstIpi tipoCst, int? codigoCst, decimal percentualBaseCalculo,
            decimal percentual, decimal valorUnidade, int codigoEnquadramento)
            : base(tipoCst, codigoCst, percentualBaseCalculo, percentual, valorUnidade, codigoEnquadramento)
        {
        }

        protected override int ValidarCstIpi(TipoCstIpi tipoCst, int? codigoCst, decimal percentual, decimal percentualBaseCalculo,
            decimal valorUnidade)
        {
            var cstIpi = ObterCstIpi(tipoCst, codigoCst);

            // No matching Entrada CST, including a null code, falls back to the exempt code.
            if (cstIpi == null)
                return CstIpi.IpiEntradaIsenta.CodigoCst;

            // Percent 10 with base 0 and unit value 0 counts as no rate, so the CST becomes
            // exempt. A nonzero unit value keeps the CST.
            if ((cstIpi.CodigoCst == CstIpi.IpiEntradaTributada.CodigoCst || cstIpi.CodigoCst == CstIpi.IpiEntradaOutra.CodigoCst)
                && (percentual == decimal.Zero || percentualBaseCalculo == decimal.Zero) && valorUnidade == decimal.Zero)
                return CstIpi.IpiEntradaIsenta.CodigoCst;

            return cstIpi.CodigoCst;
        }

        protected override bool ValidarPercentualIpi(int cst, decimal percentual, decimal percentualBaseCalculo)
        {
            // Tributada keeps the rates as given, even zeros. Outra keeps them only when both are
            // above zero.
            return cst == CstIpi.IpiEntradaTributada.CodigoCst ||
                (cst == CstIpi.IpiEntradaOutra.CodigoCst && percentual > decimal.Zero && percentualBaseCalculo > decimal.Zero);
        }

        protected override bool ValidarValorUnidadeIpi(int cst, decimal valorUnidade)
        {
            // Tributada keeps the unit value as given; Outra needs it above zero.
            return cst == CstIpi.IpiEntradaTributada.CodigoCst ||
               (cst == CstIpi.IpiEntradaOutra.CodigoCst && valorUnidade > decimal.Zero);
        }
    }
}
