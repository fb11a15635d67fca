/*
 * One state-level tax row for a Uf: an ICMS base modality and percentage, an ST base modality and
 * percentage with Mva and internal rate, a calculation type, and deferral and poverty-fund
 * percentages. It points to a Cst rule and a Csosn rule, each as an object and an id, and carries
 * an EstadualId.
 */
using TalriBex.ServiceG5.Objects.Tributacoes.Estaduais;

namespace TalriBex.ServiceG5.Objects.Tributacoes.Estaduais
{
    public class PercentualEstadual
    {
        public int Id { get; set; }

        public TalriBex.ServiceG5.Types.ModalidadeBaseCalculo ModalidadeBaseCalculo { get; set; }

        public decimal PercentualBaseCalculo { get; set; }

        public decimal PercentualIcms { get; set; }

        public TalriBex.ServiceG5.Types.ModalidadeBaseCalculoSt ModalidadeBaseCalculoSt { get; set; }

        public decimal PercentualBaseCalculoSt { get; set; }

        public decimal PercentualMva { get; set; }

        public decimal PercentualInterno { get; set; }

        public TalriBex.ServiceG5.Types.TipoCalculo TipoCalculo { get; set; }

        public TalriBex.ServiceG5.Objects.Ufs.Uf Uf { get; set; }

        public int UfId { get; set; }

        /// <summary>
        /// Both rules are typed as the base TributacaoSituacaoTributaria. A TributacaoCst or
        /// TributacaoCsosn instance fits, but its own Cst or Csosn members are reachable only after
        /// a cast.
        /// </summary>
        public Base.TributacaoSituacaoTributaria TributacaoCst { get; set; }

        public int TributacaoCstId { get; set; }

        public Base.TributacaoSituacaoTributaria TributacaoCsosn { get; set; }

        public int TributacaoCsosnId { get; set; }

        public decimal PercentualDiferimento { get; set; }

        public decimal PercentualFundoCombatePobreza { get; set; }

        public int EstadualId { get; set; }
    }
}
