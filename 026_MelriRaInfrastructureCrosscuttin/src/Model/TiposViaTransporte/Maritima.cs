/*
 * Defines the sea transport mode, a TipoViaTransporte with code 1 and text "Marítima".
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Marítima (code 1).
    /// </summary>
    public class Maritima : TipoViaTransporte
    {
        public Maritima() : base(1, "Marítima")
        {
        }
    }
}
