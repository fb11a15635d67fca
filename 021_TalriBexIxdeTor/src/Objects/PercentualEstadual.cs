/*
 * Immutable state tax percentages for one UF code, plus fixed calculation modes. The only logic is
 * in the constructor, which reads the globally selected company regime once to decide the Simples
 * Nacional credit rate.
 */
using TalriBex.Framework.Models.Enums.Pessoa;
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;
using TalriBex.Framework.Models.Enums.TributacoesEstaduais;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.IxdeTor.Objects
{
    public class PercentualEstadual
    {
        #region Contrutor

        public PercentualEstadual(int ufCodigoIbge, TipoCalculo tipoCalculo, int codigoSituacaoTributaria, decimal percentualBaseDeCalculo, decimal percentual, decimal mva)
        {
            UfCodigoIbge = ufCodigoIbge;
            TipoCalculo = tipoCalculo;
            CodigoSituacaoTributaria = codigoSituacaoTributaria;
            // Always 0; no argument sets the origin.
            OrigemMercadoria = 0;
            PercentualBaseDeCalculo = percentualBaseDeCalculo;
            Percentual = percentual;
            // Copies percentual only when the selected regime equals SimplesNacional: a percentual
            // of 18 gives 18 under that regime and 0 under any other. Later changes to the regime
            // do not update this value.
            PercentualCreditoSimplesNacional = InformacaoPadrao.RegimeTributarioEmpresaSelecionada == (int) TipoRegimeTributario.SimplesNacional ? percentual : decimal.Zero;
            Mva = mva;
        }

        #endregion

        #region Propriedades :: Gerais

        public int UfCodigoIbge { get; }
        public TipoCalculo TipoCalculo { get; }
        /// <summary>
        /// Both modes are computed properties that return constant values.
        /// </summary>
        public ModalidadeBaseCalculo ModalidadeBaseCalculo => ModalidadeBaseCalculo.ValorOperacao;
        public ModalidadeBaseCalculoSt ModalidadeBaseCalculoSt => ModalidadeBaseCalculoSt.MargemValorAgregado;
        public int CodigoSituacaoTributaria { get; }
        public int OrigemMercadoria { get; }
        public decimal PercentualBaseDeCalculo { get; }
        public decimal Percentual { get; }
        public decimal PercentualCreditoSimplesNacional { get; set; }
        public decimal Mva { get; }
        #endregion
    }
}
