/*
 * Defines the "Não" prolonged-use value, code 2, which TiposUsoProlongado.ObterPorCodigo(2)
 * returns.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado
{
    /// <summary>
    /// Não (code 2).
    /// </summary>
    public class Nao : UsoProlongado
    {
        public Nao() : base(2, "Não")
        {
        }
    }
}
