/*
 * Raised by MtPassoNumero when the number is in the blocked list, with the number shown on line
 * two.
 */
namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MicroTerminalMesaContaBloqueada : MicroTerminalException
    {
        public override string PrimeiraLinha => "MESA/CONTA BLOQUEADA";
        public override string SegundaLinha { get; }

        public MicroTerminalMesaContaBloqueada(string numero)
        {
            this.SegundaLinha = numero;
        }
    }
}
