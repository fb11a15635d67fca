/*
 * Holds a municipal setup: rate and base percentages, a TributacaoIssqn type, a CstIss as object
 * and id, plus PercentualIrrf and ValorDispensaIrrf.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Tributacoes.Municipais
{
    public class TributacaoMunicipal
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
        public decimal Percentual { get; set; }
        public decimal PercentualBaseCalculo { get; set; }
        public TributacaoIssqn TipoTributario { get; set; }
        public CstIss CstIss { get; set; }
        public int CstIssId { get; set; }
        public decimal PercentualIrrf { get; set; }
        public decimal ValorDispensaIrrf { get; set; }
    }
}
