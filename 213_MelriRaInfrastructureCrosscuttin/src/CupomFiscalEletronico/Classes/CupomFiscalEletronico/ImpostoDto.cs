/*
 * Gathers one item's tax views. ImpostoProjections leaves each tax property null when the source
 * item lacks that group, and PIS and COFINS share one DTO type.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class ImpostoDto
    {
        public decimal ValorImpostoAproximado { get; set; }
        public IssqnDto ISSQN { get; set; }
        public IcmsDto ICMS { get; set; }
        public PisCofinsDto PIS { get; set; }
        public PisCofinsDto COFINS { get; set; }
        public PisCofinsStDto PISST { get; set; }
        public PisCofinsStDto COFINSST { get; set; }        
    }
}
