/*
 * Defines the road transport mode, a TipoViaTransporte with code 7 and text "Rodoviária".
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Rodoviária (code 7).
    /// </summary>
    public class Rodoviaria : TipoViaTransporte
    {
        public Rodoviaria() : base(7, "Rodoviária")
        {
        }
    }
}
