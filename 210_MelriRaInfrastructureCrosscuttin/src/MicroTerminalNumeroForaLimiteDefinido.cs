/*
 * Raised by MtPassoNumero when the number exceeds a positive configured maximum; the message fills
 * both lines.
 */
namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MicroTerminalNumeroForaLimiteDefinido : MicroTerminalException
    {
        public override string PrimeiraLinha => "NUMERO FORA DO";

        public override string SegundaLinha => "LIMITE ESTABELECIDO";
    }
}
