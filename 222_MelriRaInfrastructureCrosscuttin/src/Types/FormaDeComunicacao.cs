/*
 * Connection kinds with explicit values 0 to 2: Ip, Com and Master.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Types
{
    public enum FormaDeComunicacao
    {
        Ip = 0,
        Com = 1,
        Master = 2
    }
}
