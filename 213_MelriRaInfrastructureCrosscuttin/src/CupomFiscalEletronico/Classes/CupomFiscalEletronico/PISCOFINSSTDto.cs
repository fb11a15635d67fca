/*
 * PIS ST view filled by PisStProjection. It has no CST field, and ValorAliquota receives
 * vAliqProd.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class PisCofinsStDto
    {
        public decimal ValorBaseCalculo { get; set; }
        public decimal Percentual { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorAliquota { get; set; }
        public decimal QuantidadeBaseCalculo { get; set; }        
    }
}
