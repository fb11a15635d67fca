/*
 * Holds the saida side of an IPI setup: base and IPI percentages, a per-unit IPI value, and its
 * CstIpi as object and id.
 */
namespace TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi
{
    public class TributacaoIpiSaida
    {
        public int Id { get; set; }
        public decimal PercentualBaseCalculo { get; set; }
        public decimal PercentualIpi { get; set; }
        public decimal ValorUnidadeIpi { get; set; }
        public CstIpi CstIpi { get; set; }
        public int CstIpiId { get; set; }
    }
}
