/*
 * Unit value with code 5, listed and looked up through UnidadesFarmacotecnicas.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas
{
    /// <summary>
    /// Dose (code 5).
    /// </summary>
    public class Dose : UnidadeFarmacotecnica
    {
        public Dose() : base(5, "Dose")
        {
        }
    }
}
