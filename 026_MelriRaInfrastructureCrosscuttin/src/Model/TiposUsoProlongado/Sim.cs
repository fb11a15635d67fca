/*
 * Defines the "Sim" prolonged-use value, code 1, the first item in TiposUsoProlongado.Dados.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado
{
    /// <summary>
    /// Sim (code 1).
    /// </summary>
    public class Sim : UsoProlongado
    {
        public Sim() : base(1, "Sim")
        {
        }
    }
}
