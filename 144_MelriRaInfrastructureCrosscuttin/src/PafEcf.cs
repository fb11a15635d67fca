/*
 * Holds a long NumeroCredenciamento, which is zero until it is set.
 */
namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    public class PafEcf
    {
        private long _NumeroCredenciamento;
        public long NumeroCredenciamento { get => this._NumeroCredenciamento; set => this._NumeroCredenciamento = value; }
    }
}
