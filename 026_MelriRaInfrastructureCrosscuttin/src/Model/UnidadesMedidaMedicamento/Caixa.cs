/*
 * Medicine unit with code 1, listed and looked up through UnidadesMedidaMedicamento.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento
{
    /// <summary>
    /// Caixa (code 1).
    /// </summary>
    public class Caixa : UnidadeMedidaMedicamento
    {
        public Caixa() : base(1, "Caixa")
        {
        }
    }
}
