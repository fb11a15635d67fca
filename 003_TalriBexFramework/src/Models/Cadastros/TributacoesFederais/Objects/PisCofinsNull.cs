/*
 * Empty PIS/COFINS: the CST is 0 and every check returns false. Every rate and value stays zero,
 * and no natureza code is fetched.
 */
using TalriBex.Framework.Models.Enums.TributacoesFederais;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects
{
    public class PisCofinsNull : PisCofins
    {
        public PisCofinsNull()
             : base(TipoCstPisCofins.Entrada, 0, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero)
        {
        }

        protected override int ValidarCstPisCofins(TipoCstPisCofins tipoCst, int? codigoCst, decimal percentual, decimal percentualBaseCalculo,
            decimal percentualSt, decimal percentualBaseCalculoSt, decimal valorUnidade)
        {
            return 0;
        }

        protected override bool ValidarPercentualPisCofins(int cst, decimal percentual, decimal percentualBaseCalculo)
        {
            return false;
        }

        protected override bool ValidarPercentualSubstituicaoTributariaPisCofins(int cst, decimal percentualSt, decimal percentualBaseCalculoSt)
        {
            return false;
        }

        protected override bool ValidarValorUnidadePisCofins(int cst, decimal valorUnidade)
        {
            return false;
        }

        /// <summary>
        /// Matches the base false, so NaturezaReceita is never consulted for this type.
        /// </summary>
        protected override bool ValidarNaturezaReceitaPisCofins(int cst)
        {
            return false;
        }
    }
}
