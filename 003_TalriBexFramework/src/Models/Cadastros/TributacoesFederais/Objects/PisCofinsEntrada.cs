/*
 * PIS/COFINS rules for Entrada. Taxed-range or other CSTs without a usable rate or unit value, and
 * substitution without both substitution values, become the exempt code (71). It passes no
 * natureza code and keeps the base natureza rule, so CodigoNaturezaReceita stays 0.
 */
using TalriBex.Framework.Models.Enums.TributacoesFederais;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects
{
    public class PisCofinsEntrada : PisCofins
    {
        public PisCofinsEntrada(TipoCstPisCofins tipoCst, int? codigoCst, decimal percentualBaseCalculo, 
            decimal percentual, decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria)
            : base(tipoCst, codigoCst, percentualBaseCalculo, percentual, valorUnidade, percentualBaseCalculoSubstituicaoTributaria, percentualSubstituicaoTributaria)
        {
        }

        protected override int ValidarCstPisCofins(TipoCstPisCofins tipoCst, int? codigoCst, decimal percentual, decimal percentualBaseCalculo,
            decimal percentualSt, decimal percentualBaseCalculoSt, decimal valorUnidade)
        {
            var cstPisCofins = ObterCstPisCofins(tipoCst, codigoCst);

            // An unknown or Saida code falls back to the exempt code.
            if (cstPisCofins == null)
                return CstPisCofins.PisCofinsEntradaIsento.CodigoCst;

            // This covers the numeric range 50 to 67 plus 98. For example, CST 60 with percent 5,
            // base 0 and unit value 0 becomes 71, while a nonzero unit value keeps 60.
            if ((cstPisCofins.CodigoCst >= CstPisCofins.PisCofinsEntradaTributado.CodigoCst && 
                cstPisCofins.CodigoCst <= CstPisCofins.PisCofinsEntradaPresumidoOutro.CodigoCst 
                || cstPisCofins.CodigoCst == CstPisCofins.PisCofinsEntradaOutro.CodigoCst)
                    && ((percentual == decimal.Zero || percentualBaseCalculo == decimal.Zero) && valorUnidade == decimal.Zero))
                return CstPisCofins.PisCofinsEntradaIsento.CodigoCst;

            // CST 75 with either substitution value at zero becomes 71. Its normal rates are not
            // looked at here.
            if (cstPisCofins.CodigoCst == CstPisCofins.PisCofinsEntradaSubstituicaoTributaria.CodigoCst &&
                (percentualSt == decimal.Zero || percentualBaseCalculoSt == decimal.Zero))
                return CstPisCofins.PisCofinsEntradaIsento.CodigoCst;

            return cstPisCofins.CodigoCst;
        }

        protected override bool ValidarPercentualPisCofins(int cst, decimal percentual, decimal percentualBaseCalculo)
        {
            // Codes 50 to 67 keep the rates as given; 98 needs both above zero. The exempt code 71
            // falls outside both, so it keeps zeros.
            return (cst >= CstPisCofins.PisCofinsEntradaTributado.CodigoCst && 
                cst <= CstPisCofins.PisCofinsEntradaPresumidoOutro.CodigoCst) ||
                    (cst == CstPisCofins.PisCofinsEntradaOutro.CodigoCst && percentual > decimal.Zero && percentualBaseCalculo > decimal.Zero);
        }

        protected override bool ValidarPercentualSubstituicaoTributariaPisCofins(int cst, decimal percentualSt, decimal percentualBaseCalculoSt)
        {
            // Only CST 75 with both substitution values above zero keeps them.
            return cst == CstPisCofins.PisCofinsEntradaSubstituicaoTributaria.CodigoCst && percentualSt > decimal.Zero && percentualBaseCalculoSt > decimal.Zero;
        }

        protected override bool ValidarValorUnidadePisCofins(int cst, decimal valorUnidade)
        {
            // Codes 50 to 67 keep the unit value as given; 98 needs it above zero.
            return (cst >= CstPisCofins.PisCofinsEntradaTributado.CodigoCst && cst <= CstPisCofins.PisCofinsEntradaPresumidoOutro.CodigoCst) ||
                   (cst == CstPisCofins.PisCofinsEntradaOutro.CodigoCst && valorUnidade > decimal.Zero);
        }
    }
}
