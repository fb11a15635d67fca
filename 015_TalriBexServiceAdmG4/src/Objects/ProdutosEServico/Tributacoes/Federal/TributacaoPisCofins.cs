/*
 * Holds one product's four PisCofins settings, PIS and COFINS on entry and exit, with an Id that
 * stays 0 until SetarId sets it and an Ativo flag that is always true.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal
{
    public class TributacaoPisCofins
    {
        public TributacaoPisCofins(PisCofins pisEntrada, PisCofins pisSaida, PisCofins cofinsEntrada, PisCofins cofinsSaida)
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

        public PisCofins PisEntrada { get; }

        public PisCofins PisSaida { get; }

        public PisCofins CofinsEntrada { get; }

        public PisCofins CofinsSaida { get; }
    }
}
