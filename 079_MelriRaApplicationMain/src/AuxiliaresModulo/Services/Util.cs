/*
 * Holds two URL strings as settable properties.
 */
namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class Util
    {
        public string urlNfd { get; set; }
        public string urlAutenticidade { get; set; }
    }
}
