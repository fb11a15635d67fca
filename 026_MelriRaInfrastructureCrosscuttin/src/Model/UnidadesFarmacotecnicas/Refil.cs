/*
 * Unit value with code 7, listed and looked up through UnidadesFarmacotecnicas.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas
{
    /// <summary>
    /// Refil (code 7).
    /// </summary>
    public class Refil : UnidadeFarmacotecnica
    {
        public Refil() : base(7, "Refil")
        {
        }
    }
}
