/*
 * Holds one pair of a field name and its text, as two strings.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class ObsFiscoDetDto
    {
        public string xCampoDet { get; set; }
        public string xTextoDet { get; set; }
    }
}
