/*
 * Has no fields or properties, and its constructor does nothing.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class ConsultarStatusRequest
    {
        public ConsultarStatusRequest()
        {
        }
    }
}
