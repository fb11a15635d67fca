namespace TalriBex.Framework.Models.FarmaciasPopulares.Objects
{
    /// <summary>
    /// The sale's confirmation, by the number of the coupon that closed it.
    /// </summary>
    public class Confirmacao
    {
        public Confirmacao(long numero)
        {
            Numero = numero;
        }

        public long Numero { get; }
    }
}
