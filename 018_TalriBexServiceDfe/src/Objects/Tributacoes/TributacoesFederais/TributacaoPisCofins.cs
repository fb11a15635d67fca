/*
 * Holds the entry and exit PIS and COFINS for one product as fixed references; only Id changes
 * later, through SetarId, and Ativo is always true.
 */
namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais
{
    public class TributacaoPisCofins
    {
        public TributacaoPisCofins(Pis pisEntrada, Pis pisSaida, Cofins cofinsEntrada, Cofins cofinsSaida)
        {
            PisEntrada = pisEntrada;
            PisSaida = pisSaida;
            CofinsEntrada = cofinsEntrada;
            CofinsSaida = cofinsSaida;
        }

        public void SetarId(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
        public bool Ativo => true;
        public Pis PisEntrada { get; }
        public Pis PisSaida { get; }
        public Cofins CofinsEntrada { get; }
        public Cofins CofinsSaida { get; }
    }
}
