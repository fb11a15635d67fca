/*
 * Payment line for callers. Descricao is filled when projecting from MP and ignored by Morfar.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class PgtoDto
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public decimal Valor { get; set; }        
        
    }
}
