/*
 * Unit value with code 3, listed and looked up through UnidadesFarmacotecnicas.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas
{
    /// <summary>
    /// Cartela (code 3).
    /// </summary>
    public class Cartela : UnidadeFarmacotecnica
    {
        public Cartela() : base(3, "Cartela")
        {
        }
    }
}
