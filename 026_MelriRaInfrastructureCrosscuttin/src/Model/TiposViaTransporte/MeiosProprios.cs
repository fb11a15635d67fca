/*
 * Defines the own-means transport mode, a TipoViaTransporte built with code 9 and text "Meios
 * próprios".
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Meios próprios (code 9).
    /// </summary>
    public class MeiosProprios : TipoViaTransporte
    {
        public MeiosProprios() : base(9, "Meios próprios")
        {
        }
    }
}
