/*
 * Builds an IPI entry (CST, base percentage, rate, per-unit value, enquadramento code) from an NFe
 * IPITrib or IPINT group, or a default when the document has none.
 */
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01;

namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais
{
    public class Ipi : IIpi
    {
        /// <summary>
        /// Entry CSTs are mapped through RelacaoIpi.ObterCstEntrada; exit CSTs are kept as read.
        /// </summary>
        private int ObterCodigoCst(int cst, TipoCstIpi tipoCst)
        {
            return tipoCst == TipoCstIpi.Entrada ? RelacaoIpi.ObterCstEntrada(cst) : cst;
        }

        /// <summary>
        /// Default for a missing IPI group: CST 2 for Entrada, 52 for Saida, enquadramento 999;
        /// percentages stay zero.
        /// </summary>
        public Ipi(TipoCstIpi tipoCst)
        {
            if (tipoCst == TipoCstIpi.Entrada) CodigoCst = 2;
            if (tipoCst == TipoCstIpi.Saida) CodigoCst = 52;
            CodigoEnquadramento = 999;
        }

        public Ipi(IPITrib ipi, int codigoEnquadramento, TipoCstIpi tipoCst)
        {
            CodigoCst = ObterCodigoCst(ipi.CST, tipoCst);
            PercentualBaseCalculo = 100m;
            Percentual = ipi.pIPI;
            ValorUnidade = ipi.vUnid;
            CodigoEnquadramento = codigoEnquadramento;
        }

        /// <summary>
        /// The IPINT group carries only CST and enquadramento, so rates and values stay zero.
        /// </summary>
        public Ipi(IPINT ipi, int codigoEnquadramento, TipoCstIpi tipoCst)
        {
            CodigoCst = ObterCodigoCst(ipi.CST, tipoCst);
            CodigoEnquadramento = codigoEnquadramento;
        }

        public int CodigoCst { get; }
        public decimal PercentualBaseCalculo { get; }
        public decimal Percentual { get; }
        public decimal ValorUnidade { get; }
        public int CodigoEnquadramento { get; }
    }
}
