/*
 * Holds ISS tax values that are fixed when the object is built. The constructor copies the inputs
 * and sets the IRRF exemption value only for the retained-at-source CST codes. It also looks up a
 * default fiscal operation reference.
 */
using TalriBex.Framework.Services.Dados;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.TributacoesMunicipais.Objects
{
    public class TributacaoIss
    {
        public TributacaoIss(
            int codigoCstIss,
            decimal percentual,
            decimal percentualBaseCalculo,
            decimal percentualIrrf,
            decimal valorDispensaIrrf,
            decimal valorBaseCalculo)
        {
            CodigoCstIss = codigoCstIss;
            Percentual = percentual;
            PercentualBaseCalculo = percentualBaseCalculo;
            PercentualIrrf = percentualIrrf;

            // For other CST codes, ValorDispensaIrrf keeps the decimal default of 0. For retained
            // codes, a positive input such as 10 is kept, and 0 or a negative value is replaced by
            // CstIss.ValorDispensaIrrfPadrao.
            if (ValidarValorDispensaIrrf(codigoCstIss))
                ValorDispensaIrrf = valorDispensaIrrf > decimal.Zero ? valorDispensaIrrf : CstIss.ValorDispensaIrrfPadrao;

            ValorBaseCalculo = valorBaseCalculo;
            // This stores the Id of the single default entry under key 5933 as a string. It is
            // null when there is no such entry, and it throws when there is more than one.
            OperacaoFiscalReferencia = InformacaoPadrao.OperacoesFiscais[5933].SingleOrDefault()?.Id.ToString();
        }

        private bool ValidarValorDispensaIrrf(int codigoCstIss)
        {
            // Only these three CstIss codes count as retained at source for the IRRF exemption
            // rule.
            return codigoCstIss == CstIss.IssTributadoRetidoNaFonte.CodigoCstIss
                || codigoCstIss == CstIss.IssSimplesNacionalTributadoRetidoNaFonte.CodigoCstIss
                || codigoCstIss == CstIss.IssComReducaoOuAliquotaTributadoRetidoNaFonte.CodigoCstIss;
        }

        public int CodigoCstIss { get; }
        public decimal Percentual { get; }
        public decimal PercentualBaseCalculo { get; }
        public decimal PercentualIrrf { get; }
        public decimal ValorDispensaIrrf { get; }
        public decimal ValorBaseCalculo { get; }
        public string OperacaoFiscalReferencia { get; }
    }
}
