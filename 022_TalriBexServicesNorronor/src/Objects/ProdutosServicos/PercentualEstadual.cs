/*
 * Holds one state tax rate entry for a single state, built once per group by
 * TributacaoEstadualLista. The merchandise origin is fixed at 0, and both calculation base modes
 * are constants rather than stored values.
 */
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Models.Enums.TributacoesEstaduais;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class PercentualEstadual {
        public PercentualEstadual(int ufCodigoIbge, TipoCalculo tipoCalculo, int codigoSituacaoTributaria,
            decimal percentualBaseDeCalculo, decimal percentual, decimal mva) {
            UfCodigoIbge = ufCodigoIbge;
            TipoCalculo = tipoCalculo;
            CodigoSituacaoTributaria = codigoSituacaoTributaria;
            OrigemMercadoria = 0;
            PercentualBaseDeCalculo = percentualBaseDeCalculo;
            Percentual = percentual;
            // Reads the globally selected company's tax regime at construction. When it equals 1,
            // the Simples Nacional credit rate mirrors the ICMS rate, so percentual 18 gives 18;
            // any other regime gives 0. The value is captured once, although the public setter
            // allows changing it later.
            PercentualCreditoSimplesNacional = InformacaoPadrao.RegimeTributarioEmpresaSelecionada == 1 ? percentual : 0;
            Mva = mva;
        }

        public int UfCodigoIbge { get; }
        public TipoCalculo TipoCalculo { get; }
        public ModalidadeBaseCalculo ModalidadeBaseCalculo => ModalidadeBaseCalculo.ValorOperacao;
        public ModalidadeBaseCalculoSt ModalidadeBaseCalculoSt => ModalidadeBaseCalculoSt.PrecoTabeladoMaximo;
        public int CodigoSituacaoTributaria { get; }
        public int OrigemMercadoria { get; }
        public decimal PercentualBaseDeCalculo { get; }
        public decimal Percentual { get; }
        public decimal PercentualCreditoSimplesNacional { get; set; }
        public decimal Mva { get; }
    }
}
