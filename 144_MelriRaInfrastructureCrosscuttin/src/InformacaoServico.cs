/*
 * Plain data holder for a service's description, URL and long NumeroCredenciamento. The number
 * stays 0 and the strings stay null until they are set.
 */
namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    public class InformacaoServico
    {
        private string _Descricao;
        public string Descricao { get => this._Descricao; set => this._Descricao = value; }
        private string _Url;
        public string Url { get => this._Url; set => this._Url = value; }
        private long _NumeroCredenciamento;
        public long NumeroCredenciamento { get => this._NumeroCredenciamento; set => this._NumeroCredenciamento = value; }
    }
}
