using TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Estaduais.Interfaces;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Estaduais
{
    /// <summary>
    /// The ICMS of a product item: the state rule's rates with the item's bases and values.
    /// </summary>
    public class PercentualItem : Percentual, IPercentualItem
    {
        /// <summary>
        /// Default ICMS of an item that came without one: only the situation code.
        /// </summary>
        public PercentualItem(int codigoSituacaoTributaria)
            : base(codigoSituacaoTributaria, 0, default(ModalidadeBaseCalculo), default(ModalidadeBaseCalculoSt), 0, 0, 0, 0, 0, 0, 0, 0, 0, null, 0)
        {
        }

        public PercentualItem(int codigoSituacaoTributaria, int codigoOrigemMercadoria, ModalidadeBaseCalculo modalidadeBaseCalculo,
            ModalidadeBaseCalculoSt modalidadeBaseCalculoSt, decimal percentualBaseCalculo, decimal percentualIcms, decimal percentualMva,
            decimal percentualInterno, decimal percentualBaseCalculoSt, decimal percentualCreditoSimples, decimal percentualDiferimento,
            decimal percentualFundoCombatePobreza, decimal percentualFundoCombatePobrezaSt, string observacao, int cfop,
            decimal valorBaseCalculo, decimal valor, decimal valorBaseCalculoSt, decimal valorSt, decimal valorOperacao,
            decimal valorDiferido, decimal percentualReducaoBaseCalculo, decimal valorCreditoSimples)
            : base(codigoSituacaoTributaria, codigoOrigemMercadoria, modalidadeBaseCalculo, modalidadeBaseCalculoSt, percentualBaseCalculo,
                percentualIcms, percentualMva, percentualInterno, percentualBaseCalculoSt, percentualCreditoSimples, percentualDiferimento,
                percentualFundoCombatePobreza, percentualFundoCombatePobrezaSt, observacao, cfop)
        {
            ValorBaseCalculo = valorBaseCalculo;
            Valor = valor;
            ValorBaseCalculoSt = valorBaseCalculoSt;
            ValorSt = valorSt;
            ValorOperacao = valorOperacao;
            ValorDiferido = valorDiferido;
            PercentualReducaoBaseCalculo = percentualReducaoBaseCalculo;
            ValorCreditoSimples = valorCreditoSimples;
        }

        public decimal ValorBaseCalculo { get; }
        public decimal Valor { get; }
        public decimal ValorBaseCalculoSt { get; }
        public decimal ValorSt { get; }
        public decimal ValorOperacao { get; }
        public decimal ValorDiferido { get; }
        public decimal PercentualReducaoBaseCalculo { get; }
        public decimal ValorCreditoSimples { get; }
        public bool Interestadual { get; private set; }

        public void SetarInterestadual()
        {
            Interestadual = true;
        }

        /// <summary>
        /// An ICMS rate with no ICMS value on a given base is recomputed from the value; a rate
        /// without any base or value is kept as given.
        /// </summary>
        public void ValidarPercentualIcms(int ufCodigoIbge)
        {
            if (PercentualIcms == 0 && ValorBaseCalculo > 0 && Valor > 0)
                PercentualIcms = decimal.Round(Valor / ValorBaseCalculo * 100, 2);
        }

        /// <summary>
        /// A substitution without the destination's internal rate takes the item's ICMS rate, in
        /// the company's own state as in the recipient's.
        /// </summary>
        public void ValidarPercentualInterno(int ufCodigoIbge)
        {
            if (PercentualInterno.Valor == 0 && (ValorSt > 0 || PercentualMva > 0))
                PercentualInterno = new PercentualInterno(PercentualIcms);
        }

        /// <summary>
        /// The goods origin codes run from 0 (national) to 8; any other code in an interstate sale
        /// is taken as national.
        /// </summary>
        public void ValidarCodigoOrigemMercadoria(int ufCodigoIbge)
        {
            if (CodigoOrigemMercadoria >= 0 && CodigoOrigemMercadoria <= 8)
                return;
            CodigoOrigemMercadoria = 0;
        }
    }
}
