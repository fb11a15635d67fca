/*
 * Pairs an entry Ipi and an exit Ipi that are set in the constructor and read-only afterwards; Id
 * stays 0 until SetarId assigns it, and Ativo always returns true.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class TributacaoIpi
    {
        public TributacaoIpi(Ipi ipiEntrada, Ipi ipiSaida)
        {
            IpiEntrada = ipiEntrada;
            IpiSaida = ipiSaida;
        }

        public int Id { get; private set; }

        public bool Ativo => true;

        public Ipi IpiEntrada { get;}

        public Ipi IpiSaida { get;}

        public void SetarId(int id)
        {
            Id = id;
        }
    }
}
