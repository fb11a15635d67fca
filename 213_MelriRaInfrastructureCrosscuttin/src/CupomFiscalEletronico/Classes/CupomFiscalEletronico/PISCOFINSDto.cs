/*
 * Flat PIS view shared by every PIS variant. Percentual and ValorBaseCalculo come from PISAliq and
 * PISOutr, and the quantity fields from PISQtde and PISOutr.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class PisCofinsDto
    {
        public int CST { get; set; }
        public decimal ValorBaseCalculo { get; set; }
        public decimal Percentual { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorUnidade { get; set; }
        public decimal QuantidadeBaseCalculo { get; set; }
    }
}
