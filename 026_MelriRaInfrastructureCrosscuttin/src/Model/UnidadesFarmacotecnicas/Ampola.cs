/*
 * Unit value with code 1, listed and looked up through UnidadesFarmacotecnicas.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas
{
    /// <summary>
    /// Ampola (code 1).
    /// </summary>
    public class Ampola : UnidadeFarmacotecnica
    {
        public Ampola() : base(1, "Ampola")
        {
        }
    }
}
