/*
 * Base for a PIS/COFINS tax setting. SetarPisCofins runs from the constructor in a fixed order:
 * the subclass picks the CST, then the percent, unit-value and substitution checks decide which
 * inputs to keep, all judged against that chosen CST. It then fetches the natureza receita code if
 * the subclass allows it. Rejected values stay at zero, and the overrides run before any subclass
 * constructor body.
 */
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects
{
    public abstract class PisCofins
    {
        protected abstract int ValidarCstPisCofins(TipoCstPisCofins tipoCst, int? codigoCst, decimal percentual, decimal percentualBaseCalculo, 
            decimal percentualSt, decimal percentualBaseCalculoSt, decimal valorUnidade);
        protected abstract bool ValidarPercentualPisCofins(int cst, decimal percentual, decimal percentualBaseCalculo);
        protected abstract bool ValidarPercentualSubstituicaoTributariaPisCofins(int cst, decimal percentualSt, decimal percentualBaseCalculoSt);
        protected abstract bool ValidarValorUnidadePisCofins(int cst, decimal valorUnidade);

        /// <summary>
        /// codigoNaturezaReceita defaults to 0 for callers that have none, such as
        /// PisCofinsEntrada.
        /// </summary>
        protected PisCofins(TipoCstPisCofins tipoCst, int? codigoCst, decimal percentualBaseCalculo, decimal percentual, 
            decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, int codigoNaturezaReceita = 0)
        {
            SetarPisCofins(tipoCst, codigoCst, percentualBaseCalculo, percentual, valorUnidade,
                percentualBaseCalculoSubstituicaoTributaria, percentualSubstituicaoTributaria, codigoNaturezaReceita);
        }

        private void SetarPisCofins(TipoCstPisCofins tipoCst, int? codigoCst, decimal percentualBaseCalculo, decimal percentual, 
            decimal valorUnidade, decimal percentualBaseCalculoSubstituicaoTributaria, decimal percentualSubstituicaoTributaria, int codigoNaturezaReceita)
        {
            // The constructor takes base-before-percent, but the validator takes
            // percent-before-base for both the normal and substitution pairs; this call reorders
            // them to match.
            CodigoCst = ValidarCstPisCofins(tipoCst, codigoCst, percentual, percentualBaseCalculo, percentualSubstituicaoTributaria, 
                percentualBaseCalculoSubstituicaoTributaria, valorUnidade);

            if (ValidarPercentualPisCofins(CodigoCst, percentual, percentualBaseCalculo))
            {
                PercentualBaseCalculo = percentualBaseCalculo;
                Percentual = percentual;
            }

            if (ValidarValorUnidadePisCofins(CodigoCst, valorUnidade))
            {
                ValorUnidade = valorUnidade;
            }

            if (ValidarPercentualSubstituicaoTributariaPisCofins(CodigoCst, percentualSubstituicaoTributaria, percentualBaseCalculoSubstituicaoTributaria))
            {
                PercentualBaseCalculoSubstituicaoTributaria = percentualBaseCalculoSubstituicaoTributaria;
                PercentualSubstituicaoTributaria = percentualSubstituicaoTributaria;
            }

            // The base virtual returns false, so only an override that returns true lets the
            // natureza code be fetched for the chosen CST.
            if (ValidarNaturezaReceitaPisCofins(CodigoCst))
            {
                CodigoNaturezaReceita = NaturezaReceita.ObterNaturezaReceitaPorCst(CodigoCst, codigoNaturezaReceita);
            }
        }

        protected CstPisCofins ObterCstPisCofins(TipoCstPisCofins tipoCst, int? cst)
        {
            // A null code gives null, which both subclasses turn into their exempt CST.
            if (!cst.HasValue)
                return null;

            // An absent code gives an empty group, and the type filter drops codes of the other
            // direction. For example, 1 requested as Entrada gives null.
            return CstPisCofins.Csts[cst.Value].FirstOrDefault(c => c.TipoCst == tipoCst);
        }

        protected virtual bool ValidarNaturezaReceitaPisCofins(int cst)
        {
            return false;
        }

        public int CodigoCst { get; private set; }
        public decimal PercentualBaseCalculo { get; private set; }
        public decimal Percentual { get; private set; }
        public decimal ValorUnidade { get; private set; }
        public decimal PercentualBaseCalculoSubstituicaoTributaria { get; private set; }
        public decimal PercentualSubstituicaoTributaria { get; private set; }
        public int CodigoNaturezaReceita { get; private set; }
    }
}
