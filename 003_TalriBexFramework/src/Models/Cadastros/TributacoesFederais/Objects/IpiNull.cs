/*
 * Empty IPI: the CST is 0, every check fails so the rates stay zero, and the base turns
 * enquadramento 0 into 999.
 */
using TalriBex.Framework.Models.Enums.TributacoesFederais;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects
{
    public class IpiNull : Ipi
    {
        public IpiNull() : base(TipoCstIpi.Entrada, 0, decimal.Zero, decimal.Zero, decimal.Zero, 0)
        {
        }

        protected override int ValidarCstIpi(TipoCstIpi tipoCst, int? codigoCst, decimal percentual, decimal percentualBaseCalculo, decimal valorUnidade)
        {
            return 0;
        }

        protected override bool ValidarPercentualIpi(int cst, decimal percentual, decimal percentualBaseCalculo)
        {
            return false;
        }

        protected override bool ValidarValorUnidadeIpi(int cst, decimal valorUnidade)
        {
            return false;
        }
    }
}
