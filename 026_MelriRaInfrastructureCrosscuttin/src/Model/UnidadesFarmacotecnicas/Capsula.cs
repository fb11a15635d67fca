/*
 * Unit value with code 2, listed and looked up through UnidadesFarmacotecnicas.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas
{
    /// <summary>
    /// Cápsula (code 2).
    /// </summary>
    public class Capsula : UnidadeFarmacotecnica
    {
        public Capsula() : base(2, "Cápsula")
        {
        }
    }
}
