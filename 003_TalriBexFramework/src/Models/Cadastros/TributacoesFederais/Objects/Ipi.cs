/*
 * Base for an IPI tax setting. It accepts the requested CST and values, then keeps only what the
 * chosen CST allows. The constructor calls SetarIpi, which asks the subclass to pick the CST
 * first; the percent and per-unit checks then run against that chosen CST. Values a check rejects
 * stay at zero. The subclass overrides run before the subclass constructor body.
 */
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects
{
    public abstract class Ipi
    {
        protected abstract int ValidarCstIpi(TipoCstIpi tipoCst, int? codigoCst, decimal percentual, decimal percentualBaseCalculo, decimal valorUnidade);
        protected abstract bool ValidarPercentualIpi(int cst, decimal percentual, decimal percentualBaseCalculo);
        protected abstract bool ValidarValorUnidadeIpi(int cst, decimal valorUnidade);

        protected Ipi(TipoCstIpi tipoCst, int? codigoCst, decimal percentualBaseCalculo,
            decimal percentual, decimal valorUnidade, int codigoEnquadramento)
        {
            SetarIpi(tipoCst, codigoCst, percentualBaseCalculo, percentual, valorUnidade, codigoEnquadramento);
        }

        private void SetarIpi(TipoCstIpi tipoCst, int? codigoCst, decimal percentualBaseCalculo, decimal percentual, decimal valorUnidade, int codigoEnquadramento)
        {
            // The CST is settled first because both checks below depend on it. A CST downgraded
            // here makes the checks reject the rates, so they stay zero.
            CodigoCst = ValidarCstIpi(tipoCst, codigoCst, percentual, percentualBaseCalculo, valorUnidade);

            if (ValidarPercentualIpi(CodigoCst, percentual, percentualBaseCalculo))
            {
                PercentualBaseCalculo = percentualBaseCalculo;
                Percentual = percentual;
            }

            if (ValidarValorUnidadeIpi(CodigoCst, valorUnidade))
            {
                ValorUnidade = valorUnidade;
            }

            // Zero or anything above 999 becomes 999. For example, 0 and 1200 both give 999, while
            // 105 stays 105.
            CodigoEnquadramento = codigoEnquadramento == 0 || codigoEnquadramento > CodigoEnquadramentoIpiPadrao ? CodigoEnquadramentoIpiPadrao : codigoEnquadramento;
        }

        protected CstIpi ObterCstIpi(TipoCstIpi tipoCst, int? cst)
        {
            // Matches both type and code. A null cst never equals an int code, so this returns
            // null, as it does when no entry matches.
            return CstIpi.Csts.FirstOrDefault(c => c.TipoCst == tipoCst && c.CodigoCst == cst);
        }

        public int CodigoCst { get; private set; }
        public decimal PercentualBaseCalculo { get; private set; }
        public decimal Percentual { get; private set; }
        public decimal ValorUnidade { get; private set; }
        public int CodigoEnquadramento { get; private set; }

        public static int CodigoEnquadramentoIpiPadrao => 999;
    }
}
