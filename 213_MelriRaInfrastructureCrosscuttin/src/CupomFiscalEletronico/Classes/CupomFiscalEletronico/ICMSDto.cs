/*
 * Flat ICMS view shared by every ICMS projection. Any field a projection does not set stays zero.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class IcmsDto
    {
        public int Origem { get; set; }
        public int SituacaoTributaria { get; set; }
        public decimal Percentual { get; set; }
        public decimal Valor { get; set; }
    }
}
