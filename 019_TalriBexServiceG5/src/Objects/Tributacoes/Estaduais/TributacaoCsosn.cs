/*
 * Taxation rule that adds a Csosn situation, typed as the base SituacaoTributaria and held as an
 * object and an id, plus a Simples credit percentage.
 */
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais.Base;

namespace TalriBex.ServiceG5.Objects.Tributacoes.Estaduais
{
    public class TributacaoCsosn : TributacaoSituacaoTributaria
    {
        public SituacaoTributaria Csosn { get; set; }

        public int CsosnId { get; set; }

        public decimal PercentualCreditoSimples { get; set; }
    }
}
