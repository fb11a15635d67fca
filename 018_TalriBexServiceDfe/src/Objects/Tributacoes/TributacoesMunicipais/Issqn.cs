/*
 * Turns an NF-e or CF-e ISSQN group into a municipal service tax record. The record holds the
 * municipality code, the rate with a full 100 percent base, and a situation code derived from the
 * rate and, for NF-e only, the retained amount. Each constructor calls
 * SetarCodigoSituacaoTributaria last.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Enums.TributacoesMunicipais;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.U01;
using CFeISSQN = MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.U01.ISSQN;

namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesMunicipais
{
    public class Issqn : IIssqn
    {
        #region Construtores

        public Issqn(ISSQN issqn)
        {
            // The NF-e value is passed through ToInt, while the CF-e constructor assigns cMunFG
            // directly.
            CodigoMunicipioOcorrencia = issqn.cMunFG.ToInt();
            PercentualBaseCalculo = 100;
            Percentual = issqn.vAliq;
            SetarCodigoSituacaoTributaria(issqn);
        }

        public Issqn(CFeISSQN issqn)
        {
            CodigoMunicipioOcorrencia = issqn.cMunFG;
            PercentualBaseCalculo = 100;
            Percentual = issqn.vAliq;
            SetarCodigoSituacaoTributaria(issqn);
        }

        /// <summary>
        ///     Define o valor da propriedade CodigoSituacaoTributaria.
        /// </summary>
        private void SetarCodigoSituacaoTributaria(ISSQN issqn)
        {
            // A positive rate with no retention is taxed, e.g. vAliq 5 with vISSRet 0. The same
            // rate with vISSRet 12.50 is taxed with retention at source. A zero or negative rate
            // is not taxed, whatever was retained.
            if (issqn.vAliq > 0 && issqn.vISSRet == 0)
            {
                CodigoSituacaoTributaria = (int) SituacaoTributariaIssqn.Tributado;
            }
            else if (issqn.vAliq > 0 && issqn.vISSRet > 0)
            {
                CodigoSituacaoTributaria = (int) SituacaoTributariaIssqn.TributadoRetidoNaFonte;
            }
            else
            {
                CodigoSituacaoTributaria = (int) SituacaoTributariaIssqn.NaoTributado;
            }
        }

        /// <summary>
        ///     Define o valor da propriedade CodigoSituacaoTributaria.
        /// </summary>
        private void SetarCodigoSituacaoTributaria(CFeISSQN issqn)
        {
            // The CF-e group is classified by rate alone, so it never yields the
            // retained-at-source code.
            CodigoSituacaoTributaria = issqn.vAliq > 0
                ? (int) SituacaoTributariaIssqn.Tributado
                : (int) SituacaoTributariaIssqn.NaoTributado;
        }

        #endregion

        #region Propriedades

        public int CodigoSituacaoTributaria { get; private set; }
        public int CodigoMunicipioOcorrencia { get; }
        public decimal PercentualBaseCalculo { get; }
        public decimal Percentual { get; }

        #endregion
    }
}
