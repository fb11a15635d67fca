/*
 * Defines the lowest priority, code 1, which Prioridades.ObterPorCodigo(1) returns.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.Prioridades
{
    /// <summary>
    /// Baixa (code 1).
    /// </summary>
    public class Baixa : Prioridade
    {
        public Baixa() : base(1, "Baixa")
        {
        }
    }
}
