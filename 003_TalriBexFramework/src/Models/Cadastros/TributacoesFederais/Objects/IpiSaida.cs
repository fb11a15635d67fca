using TalriBex.Framework.Models.Enums.TributacoesFederais;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects
{
    /// <summary>
    /// IPI rules for Saida, mirroring IpiEntrada with the Saida codes. An unknown CST, or a
    /// taxed/other CST with no usable rate or unit value, becomes the Saida exempt code.
    /// </summary>
    public class IpiSaida : Ipi
    {
        public IpiSaida(TipoCstIpi tipoCst, int? codigoCst, decimal percentualBaseCalculo,
           decimal percentual, decimal valorUnidade, int codigoEnquadramento)
           : base(tipoCst, codigoCst, percentualBaseCalculo, percentual, valorUnidade, codigoEnquadramento)
        {
        }

        protected override int ValidarCstIpi(TipoCstIpi tipoCst, int? codigoCst, decimal percentual, decimal percentualBaseCalculo,
            decimal valorUnidade)
        {
            var cstIpi = ObterCstIpi(tipoCst, codigoCst);

            // No matching Saida CST, including a null code, falls back to the exempt code.
            if (cstIpi == null)
                return CstIpi.IpiSaidaIsenta.CodigoCst;

            // Percent 5 with base 0 and unit value 0 turns Tributada or Outra into exempt. A
            // nonzero unit value keeps the CST.
            if ((cstIpi.CodigoCst == CstIpi.IpiSaidaTributada.CodigoCst || cstIpi.CodigoCst == CstIpi.IpiSaidaOutra.CodigoCst)
                && (percentual == decimal.Zero || percentualBaseCalculo == decimal.Zero) && valorUnidade == decimal.Zero)
                return CstIpi.IpiSaidaIsenta.CodigoCst;

            return cstIpi.CodigoCst;
        }

        protected override bool ValidarPercentualIpi(int cst, decimal percentual, decimal percentualBaseCalculo)
        {
            // Tributada accepts any rates; Outra needs both percent and base above zero.
            return cst == CstIpi.IpiSaidaTributada.CodigoCst ||
                (cst == CstIpi.IpiSaidaOutra.CodigoCst && percentual > decimal.Zero && percentualBaseCalculo > decimal.Zero);
        }

        protected override bool ValidarValorUnidadeIpi(int cst, decimal valorUnidade)
        {
            // Tributada accepts any unit value; Outra needs it above zero.
            return cst == CstIpi.IpiSaidaTributada.CodigoCst ||
               (cst == CstIpi.IpiSaidaOutra.CodigoCst && valorUnidade > decimal.Zero);
        }
    }
}
