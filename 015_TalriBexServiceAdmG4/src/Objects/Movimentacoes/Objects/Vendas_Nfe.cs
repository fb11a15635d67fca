/*
 * Holds NF-e data for one sale, keyed by the same five fields as Vendas: the access key and two
 * status-code strings.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class Vendas_Nfe
    {
        public string Nota { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
        public string SubSerie { get; set; }
        public string Origem { get; set; }
        public string ChaveAcesso { get; set; }
        public string Recibo_CodStatus { get; set; }
        public string Cancela_CodStatus { get; set; }
        public int IdMovimentacao { get; set; }
    }
}
