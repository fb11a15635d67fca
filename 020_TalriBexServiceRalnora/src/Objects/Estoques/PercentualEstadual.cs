/*
 * Immutable per-state tax setting keyed by UfCodigoIbge. It carries the calculation type,
 * situation code, base percentage, rate, MVA and internal rate. Both base-calculation modalities
 * are fixed to MargemValorAgregado and OrigemMercadoria to 0, so callers cannot vary them.
 */
using TalriBex.Framework.Models.Enums;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Models.Enums.TributacoesEstaduais;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class PercentualEstadual
    {
        public PercentualEstadual(int ufCodigoIbge, TipoCalculo tipoCalculo, int codigoSituacaoTributaria, decimal percentualBaseDeCalculo, decimal percentual, decimal mva, decimal percentualInterno)
        {
            UfCodigoIbge = ufCodigoIbge;
            TipoCalculo = tipoCalculo;
            CodigoSituacaoTributaria = codigoSituacaoTributaria;
            OrigemMercadoria = 0;
            PercentualBaseDeCalculo = percentualBaseDeCalculo;
            Percentual = percentual;
            // The global InformacaoPadrao.RegimeTributarioEmpresaSelecionada is read once, at
            // construction. When it equals 1 the credit copies Percentual (12 gives 12), and
            // otherwise it is zero. Changing that setting later does not update objects already
            // built.
            PercentualCreditoSimplesNacional = InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? percentual : decimal.Zero;
            Mva = mva;
            PercentualInterno = percentualInterno;
        }

        public int UfCodigoIbge { get; }
        public TipoCalculo TipoCalculo { get; }
        public ModalidadeBaseCalculo ModalidadeBaseCalculo => ModalidadeBaseCalculo.MargemValorAgregado;
        public ModalidadeBaseCalculoSt ModalidadeBaseCalculoSt => ModalidadeBaseCalculoSt.MargemValorAgregado;
        public int CodigoSituacaoTributaria { get; }
        public int OrigemMercadoria { get; }
        public decimal PercentualBaseDeCalculo { get; }
        public decimal Percentual { get; }
        /// <summary>
        /// This is the only settable property, so the regime-based value from the constructor can
        /// be overwritten afterwards.
        /// </summary>
        public decimal PercentualCreditoSimplesNacional { get; set; }
        public decimal Mva { get; }
        public decimal PercentualInterno { get; }
    }
}
