/*
 * Holds an establishment's Ie value as a plain settable property.
 */
namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    public class Estabelecimento
    {
        private string _Ie;
        public string Ie { get => this._Ie; set => this._Ie = value; }
    }
}
