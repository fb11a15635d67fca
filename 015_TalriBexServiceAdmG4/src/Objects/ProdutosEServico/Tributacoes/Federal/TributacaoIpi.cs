/*
 * Pairs one product's entry and exit Ipi; Id is 0 until SetarId sets it, and Ativo is always true.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal
{
    public class TributacaoIpi
    {
        public TributacaoIpi(Ipi ipiEntrada, Ipi ipiSaida)
        {
            IpiEntrada = ipiEntrada;
            IpiSaida = ipiSaida;
        }

        public void SetarId(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }

        public bool Ativo => true;

        public Ipi IpiEntrada { get; }

        public Ipi IpiSaida { get;}
    }
}
