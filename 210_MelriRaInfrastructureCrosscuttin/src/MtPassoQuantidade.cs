/*
 * Quantity prompt step using the base entry handling unchanged.
 */
namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class MtPassoQuantidade : MtPasso
    {
        public override string PrimeiraLinha => "Quantidade: ";
    }
}
