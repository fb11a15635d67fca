/*
 * Medicine unit with code 2, listed and looked up through UnidadesMedidaMedicamento.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento
{
    /// <summary>
    /// Frasco (code 2).
    /// </summary>
    public class Frasco : UnidadeMedidaMedicamento
    {
        public Frasco() : base(2, "Frasco")
        {
        }
    }
}
