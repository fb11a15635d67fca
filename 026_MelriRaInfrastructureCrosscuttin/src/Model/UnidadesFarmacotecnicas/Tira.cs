/*
 * Unit value with code 8, listed and looked up through UnidadesFarmacotecnicas.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas
{
    /// <summary>
    /// Tira (code 8).
    /// </summary>
    public class Tira : UnidadeFarmacotecnica
    {
        public Tira() : base(8, "Tira")
        {
        }
    }
}
