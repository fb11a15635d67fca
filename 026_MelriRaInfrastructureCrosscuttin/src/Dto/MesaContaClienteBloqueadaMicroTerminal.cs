namespace MelriRa.Infrastructure.Crosscutting.Dto
{
    /// <summary>
    /// A table or customer account number that the micro terminals may not open orders on.
    /// </summary>
    public class MesaContaClienteBloqueadaMicroTerminal
    {
        public MesaContaClienteBloqueadaMicroTerminal(long numero)
        {
            Numero = numero;
        }

        public long Numero { get; }
    }
}
