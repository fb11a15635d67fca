/*
 * Flat ISSQN view filled by IssqnProjection. IsServico is never set there, so it stays false
 * unless a caller assigns it.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class IssqnDto
    {
        public decimal ValorDeducao { get; set; }
        public decimal ValorBaseCalculo { get; set; }
        public decimal Percentual { get; set; }
        public decimal Valor { get; set; }
        public int CodigoMunicipioOcorrencia { get; set; }
        public string CodigoAtividade { get; set; }
        public string cServTribMun { get; set; }
        public int NaturezaOperacao { get; set; }
        public int IndicadorIncentivo { get; set; }
        public bool IsServico { get; set; }
    }
}
