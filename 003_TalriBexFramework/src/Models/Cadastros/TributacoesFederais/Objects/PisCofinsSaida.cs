/*
 * PIS/COFINS rules for Saida. Codes 1 to 3 or 49 without a usable rate or unit value, and code 5
 * without both substitution values, become the exempt code (7). The natureza receita check runs
 * against the final CST, so a downgrade to 7 still triggers the natureza lookup.
 */
using TalriBex.Framework.Models.Enums.TributacoesFederais;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects
{
    public class PisCofinsSaida : PisCofins
    {
        public PisCofinsSaida(TipoCstPisCofins tipoCst, int? codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, 
            decimal percentualBaseCalculoSubstituicaoTributaria,decimal percentualSubstituicaoTributaria, int codigoNaturezaReceita)
            : base(tipoCst, codigoCst, percentualBaseCalculo, percentual, valorUnidade, percentualBaseCalculoSubstituicaoTributaria, percentualSubstituicaoTributaria, codigoNaturezaReceita)
        {
        }

        protected override int ValidarCstPisCofins(TipoCstPisCofins tipoCst, int? codigoCst, decimal percentual, decimal percentualBaseCalculo, 
            decimal percentualSt, decimal percentualBaseCalculoSt, decimal valorUnidade)
        {
            var cstPisCofins = ObterCstPisCofins(tipoCst, codigoCst);

            // An unknown or Entrada code falls back to the exempt code 7.
            if (cstPisCofins == null)
                return CstPisCofins.PisCofinsSaidaIsenta.CodigoCst;

            // Codes 1 to 3 or 49 with percent or base at zero and no unit value become 7. For
            // example, CST 2 with percent 1.65, base 0 and unit value 0 gives 7.
            if (((cstPisCofins.CodigoCst >= CstPisCofins.PisCofinsSaidaTributado.CodigoCst 
                && cstPisCofins.CodigoCst <= CstPisCofins.PisCofinsSaidaTributadoPorUnidade.CodigoCst)
                || cstPisCofins.CodigoCst == CstPisCofins.PisCofinsSaidaOutro.CodigoCst)
                    && ((percentual == decimal.Zero || percentualBaseCalculo == decimal.Zero) && valorUnidade == decimal.Zero))
                return CstPisCofins.PisCofinsSaidaIsenta.CodigoCst;

            // CST 5 with either substitution value at zero becomes 7.
            if (cstPisCofins.CodigoCst == CstPisCofins.PisCofinsSaidaSubstituicaoTributaria.CodigoCst &&
                (percentualSt == decimal.Zero || percentualBaseCalculoSt == decimal.Zero))
                return CstPisCofins.PisCofinsSaidaIsenta.CodigoCst;

            return cstPisCofins.CodigoCst;
        }

        protected override bool ValidarPercentualPisCofins(int cst, decimal percentual, decimal percentualBaseCalculo)
        {
            // Codes 1 to 3 keep the rates as given; 49 needs both above zero.
            return (cst >= CstPisCofins.PisCofinsSaidaTributado.CodigoCst && cst <= CstPisCofins.PisCofinsSaidaTributadoPorUnidade.CodigoCst) ||
                    (cst == CstPisCofins.PisCofinsSaidaOutro.CodigoCst && percentual > decimal.Zero && percentualBaseCalculo > decimal.Zero);
        }

        protected override bool ValidarPercentualSubstituicaoTributariaPisCofins(int cst, decimal percentualSt, decimal percentualBaseCalculoSt)
        {
            // Only CST 5 with both substitution values above zero keeps them.
            return cst == CstPisCofins.PisCofinsSaidaSubstituicaoTributaria.CodigoCst && percentualSt > decimal.Zero && percentualBaseCalculoSt > decimal.Zero;
        }

        protected override bool ValidarValorUnidadePisCofins(int cst, decimal valorUnidade)
        {
            // Codes 1 to 3 keep the unit value as given; 49 needs it above zero.
            return (cst >= CstPisCofins.PisCofinsSaidaTributado.CodigoCst && cst <= CstPisCofins.PisCofinsSaidaTributadoPorUnidade.CodigoCst) ||
                  (cst == CstPisCofins.PisCofinsSaidaOutro.CodigoCst && valorUnidade > decimal.Zero);
        }

        protected override bool ValidarNaturezaReceitaPisCofins(int cst)
        {
            // True for any code outside 1 to 3. For example, 7 and 49 give true while 2 gives
            // false, so the natureza code is fetched only outside the taxed range.
            return cst < CstPisCofins.PisCofinsSaidaTributado.CodigoCst || cst > CstPisCofins.PisCofinsSaidaTributadoPorUnidade.CodigoCst
                || cst == CstPisCofins.PisCofinsSaidaOutro.CodigoCst;
        }
    }
}
