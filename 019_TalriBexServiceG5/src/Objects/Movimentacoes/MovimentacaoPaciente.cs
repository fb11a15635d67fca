/*
 * Records patient data on a movimentação: patient id, age with its unit, and a Cid string.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoPaciente
    {
        public int Id { get; set; }
        public int IdPaciente { get; set; }
        public UnidadeIdade UnidadeIdade { get; set; }
        public int Idade { get; set; }
        public string Cid { get; set; }
    }
}
