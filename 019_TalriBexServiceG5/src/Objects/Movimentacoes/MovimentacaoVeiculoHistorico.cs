/*
 * One vehicle entry of a MovimentacaoPessoaHistorico: Placa, Antt and Uf as strings.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoVeiculoHistorico
    {
        public int Id { get; set; }
        public string Placa { get; set; }
        public string Antt { get; set; }
        public string Uf { get; set; }
        public int MovimentacaoPessoaHistoricoId { get; set; }
    }
}
