/*
 * Error for an entry matching no waiter or product, with the rejected code shown on line two.
 */
namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MicroTerminalCodigoInvalidoException : MicroTerminalException
    {
        public override string PrimeiraLinha => "CODIGO INVALIDO";
        public override string SegundaLinha { get; }

        public MicroTerminalCodigoInvalidoException(string codigo)
        {
            this.SegundaLinha = codigo;
        }
    }
}
