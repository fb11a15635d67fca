/*
 * Holds an observation record: an integer Id and a free-text Descricao.
 */
namespace TalriBex.ServiceG5.Objects.Tributacoes.Estaduais
{
    public class Observacao
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
    }
}
