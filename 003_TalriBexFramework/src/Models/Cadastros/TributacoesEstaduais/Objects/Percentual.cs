using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Cadastros.TributacoesEstaduais.Objects
{
    /// <summary>
    /// The ICMS rule of one class of recipient in one state: situation code, goods origin, base
    /// modalities and rates, the observation and the fiscal operation of its CFOP. The modalities
    /// come as the names of their enum members.
    /// </summary>
    public class Percentual
    {
        public Percentual(int codigoSituacaoTributaria, int codigoOrigemMercadoria, string modalidadeBaseCalculo,
            string modalidadeBaseCalculoSt, decimal percentualBaseCalculo, decimal percentualIcms, decimal percentualMva,
            decimal percentualInterno, decimal percentualBaseCalculoSt, decimal percentualCreditoSimples,
            decimal percentualDiferimento, decimal percentualFundoCombatePobreza, decimal percentualFundoCombatePobrezaSt,
            string observacao, int cfop)
            : this(codigoSituacaoTributaria, codigoOrigemMercadoria, modalidadeBaseCalculo.StringToEnum<ModalidadeBaseCalculo>(),
                modalidadeBaseCalculoSt.StringToEnum<ModalidadeBaseCalculoSt>(), percentualBaseCalculo, percentualIcms, percentualMva,
                percentualInterno, percentualBaseCalculoSt, percentualCreditoSimples, percentualDiferimento, percentualFundoCombatePobreza,
                percentualFundoCombatePobrezaSt, observacao, cfop)
        {
        }

        public Percentual(int codigoSituacaoTributaria, int codigoOrigemMercadoria, ModalidadeBaseCalculo modalidadeBaseCalculo,
            ModalidadeBaseCalculoSt modalidadeBaseCalculoSt, decimal percentualBaseCalculo, decimal percentualIcms, decimal percentualMva,
            decimal percentualInterno, decimal percentualBaseCalculoSt, decimal percentualCreditoSimples,
            decimal percentualDiferimento, decimal percentualFundoCombatePobreza, decimal percentualFundoCombatePobrezaSt,
            string observacao, int cfop)
        {
            SituacaoTributaria = new SituacaoTributaria(codigoSituacaoTributaria);
            CodigoOrigemMercadoria = codigoOrigemMercadoria;
            ModalidadeBaseCalculo = modalidadeBaseCalculo;
            ModalidadeBaseCalculoSt = modalidadeBaseCalculoSt;
            PercentualBaseCalculo = percentualBaseCalculo;
            PercentualIcms = percentualIcms;
            PercentualMva = percentualMva;
            PercentualInterno = new PercentualInterno(percentualInterno);
            PercentualBaseCalculoSt = percentualBaseCalculoSt;
            PercentualCreditoSimples = percentualCreditoSimples;
            PercentualDiferimento = percentualDiferimento;
            PercentualFundoCombatePobreza = percentualFundoCombatePobreza;
            PercentualFundoCombatePobrezaSt = percentualFundoCombatePobrezaSt;
            Observacao = observacao;
            Cfop = cfop;
            // Null when no fiscal operation is registered under the CFOP.
            OperacaoFiscalReferencia = InformacaoPadrao.OperacoesFiscais[cfop].FirstOrDefault()?.Id.ToString();
        }

        /// <summary>
        /// A situation code whose rates are missing falls back to the default CST or CSOSN, by the
        /// rules of SituacaoTributaria: the ICMS, Simples credit, reduced base, substitution and
        /// deferral rates count when above zero, a base only when reduced below 100%.
        /// </summary>
        public void ValidarPercentual()
        {
            SituacaoTributaria.ValidarSituacaoTributaria(SituacaoTributaria.CodigoSituacaoTributaria,
                PercentualIcms > 0,
                PercentualCreditoSimples > 0,
                PercentualBaseCalculo > 0 && PercentualBaseCalculo < 100,
                PercentualMva > 0 || PercentualInterno.Valor > 0,
                PercentualDiferimento > 0);
        }

        public SituacaoTributaria SituacaoTributaria { get; }
        public int CodigoOrigemMercadoria { get; protected set; }
        public ModalidadeBaseCalculo ModalidadeBaseCalculo { get; }
        public ModalidadeBaseCalculoSt ModalidadeBaseCalculoSt { get; }
        public decimal PercentualBaseCalculo { get; }
        public decimal PercentualIcms { get; protected set; }
        public decimal PercentualMva { get; }
        public PercentualInterno PercentualInterno { get; protected set; }
        public decimal PercentualBaseCalculoSt { get; }
        public decimal PercentualCreditoSimples { get; }
        public decimal PercentualDiferimento { get; }
        public decimal PercentualFundoCombatePobreza { get; }
        public decimal PercentualFundoCombatePobrezaSt { get; }
        public string Observacao { get; }
        public int Cfop { get; }
        public string OperacaoFiscalReferencia { get; }
    }

    /// <summary>
    /// No rule for this class of recipient.
    /// </summary>
    public class PercentualNull : Percentual
    {
        public PercentualNull() : base(0, 0, default(ModalidadeBaseCalculo), default(ModalidadeBaseCalculoSt), 0, 0, 0, 0, 0, 0, 0, 0, 0, null, 0)
        {
        }
    }
}
