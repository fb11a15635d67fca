/*
 * Pairs the entry and exit IPI for one product, with an Id that stays 0 until SetarId and Ativo
 * fixed at true.
 */
namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais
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
        public Ipi IpiSaida { get; }
    }
}
