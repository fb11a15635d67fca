/*
 * Defines the "Nulo" prolonged-use value, code 3, the last item in TiposUsoProlongado.Dados.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado
{
    /// <summary>
    /// Nulo (code 3).
    /// </summary>
    public class Nulo : UsoProlongado
    {
        public Nulo() : base(3, "Nulo")
        {
        }
    }
}
