/*
 * Abstract holder of ICMS codes and percentages, set only by subclasses through protected setters,
 * with a field-by-field comparison used to spot an already known configuration.
 */
using TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa;

namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacaoEstaduais
{
    public abstract class Icms : IIcms
    {
        public int CodigoOrigemMercadoria { get; protected set; }
        public int CodigoSituacaoTributaria { get; protected set; }
        public ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }
        public decimal PercentualBaseCalculo { get; protected set; }
        public decimal PercentualIcms { get; protected set; }
        public decimal PercentualInterno { get; protected set; }
        public ModalidadeBaseCalculoSt ModalidadeBaseCalculoSt { get; protected set; }
        public decimal PercentualBaseCalculoSt { get; protected set; }
        public decimal PercentualMva { get; protected set; }
        public decimal PercentualDiferimento { get; protected set; }
        public decimal PercentualReducaoBaseCalculo { get; protected set; }
        public decimal PercentualSimplesNacional { get; protected set; }
        public decimal PercentualFundoCombatePobreza { get; protected set; }
        public decimal PercentualFundoCombatePobrezaSt { get; protected set; }

        /// <summary>
        /// Equal only when origin, CST and the five compared percentages all match; modalities,
        /// base percentages, deferral and both poverty-fund percentages are ignored, so ICMS
        /// differing just in those count as equal. Decimal equality ignores scale, so 18.00m
        /// matches 18m. The argument must be non-null; Contribuinte.PercentualExistente guards
        /// this.
        /// </summary>
        public bool VerificarIcmsExistente(Icms icms)
        {
            return icms.CodigoOrigemMercadoria == CodigoOrigemMercadoria
                && icms.CodigoSituacaoTributaria == CodigoSituacaoTributaria
                && icms.PercentualIcms == PercentualIcms
                && icms.PercentualInterno == PercentualInterno
                && icms.PercentualMva == PercentualMva
                && icms.PercentualReducaoBaseCalculo == PercentualReducaoBaseCalculo
                && icms.PercentualSimplesNacional == PercentualSimplesNacional;
        }
    }
}
