/*
 * Immutable per-state tax rate record, keyed by the IBGE state code, with fixed base-calculation
 * modalities.
 */
using TalriBex.Framework.Models.Enums;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Models.Enums.TributacoesEstaduais;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class PercentualEstadual
    {
        public PercentualEstadual(int ufCodigoIbge, TipoCalculo tipoCalculo, 
            int codigoSituacaoTributaria, decimal percentualBaseDeCalculo, decimal percentual, decimal mva)
        {
            UfCodigoIbge = ufCodigoIbge;
            TipoCalculo = tipoCalculo;
            CodigoSituacaoTributaria = codigoSituacaoTributaria;
            // Merchandise origin is always zero here, whatever the caller passes.
            OrigemMercadoria = 0;
            PercentualBaseDeCalculo = percentualBaseDeCalculo;
            Percentual = percentual;
            // The credit percentage copies the rate only when the selected company's tax regime
            // equals 1; any other regime gives 0. The setter below lets callers change it later.
            PercentualCreditoSimplesNacional = InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? percentual : 0;
            Mva = mva;
        }

		public int UfCodigoIbge { get; }
        public TipoCalculo TipoCalculo { get; }
        /// <summary>
        /// Both modalities are fixed expressions, not stored values, so every instance reports the
        /// same pair.
        /// </summary>
        public ModalidadeBaseCalculo ModalidadeBaseCalculo => ModalidadeBaseCalculo.Percentual;
        public ModalidadeBaseCalculoSt ModalidadeBaseCalculoSt => ModalidadeBaseCalculoSt.MargemValorAgregado;
        public int CodigoSituacaoTributaria { get; }
        public int OrigemMercadoria { get; }
        public decimal PercentualBaseDeCalculo { get; }
        public decimal Percentual { get; }
        public decimal PercentualCreditoSimplesNacional { get; set; }
        public decimal Mva { get; }
    }
}
