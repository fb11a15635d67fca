/*
 * Unit value with code 6, listed and looked up through UnidadesFarmacotecnicas class.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas
{
    /// <summary>
    /// Mililitro (code 6).
    /// </summary>
    public class Mililitro : UnidadeFarmacotecnica
    {
        public Mililitro() : base(6, "Mililitro")
        {
        }
    }
}
