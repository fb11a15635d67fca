/*
 * Unit value with code 4, listed and looked up through UnidadesFarmacotecnicas class.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas
{
    /// <summary>
    /// Comprimido (code 4).
    /// </summary>
    public class Comprimido : UnidadeFarmacotecnica
    {
        public Comprimido() : base(4, "Comprimido")
        {
        }
    }
}
