/*
 * Pairs the entrada and saida IPI settings of one stock item; Id stays 0 until SetarId sets it,
 * and Ativo always reports true.
 */
namespace TalriBex.IxdeTor.Objects
{
    public class TributacaoIpi
    {
        public int Id { get; private set; }
        public bool Ativo => true;
        public Ipi IpiEntrada { get; }
        public Ipi IpiSaida { get; }

        public void SetarId(int id)
        {
            Id = id;
        }

        public TributacaoIpi(Ipi ipiEntrada, Ipi ipiSaida)
        {
            IpiEntrada = ipiEntrada;
            IpiSaida = ipiSaida;
        }
    }
}
