/*
 * Raw account row whose string fields PlanoContaLista turns into PlanoConta entries.
 */
namespace TalriBex.ServiceAdmG4.Objects.PlanoContas
{
    public class Contas
    {
        public Contas() { }
        public string Codigo { get; set; }
        public string Conta { get; set; }
        public string Descricao { get; set; }
        public string Resultado { get; set; }
    }
}
