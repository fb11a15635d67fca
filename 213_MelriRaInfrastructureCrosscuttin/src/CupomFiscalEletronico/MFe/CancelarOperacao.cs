/*
 * A process-wide static flag that any code can read or set; it starts as false.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public static class CancelarOperacao
    {
        public static bool Cancelar = false;
    }
}
