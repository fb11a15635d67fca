/*
 * Groups the four PIS/COFINS settings, entry and exit for each tax, and fixes them at
 * construction. Id is the only mutable member and stays 0 until SetarId assigns it; Ativo always
 * reports true.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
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

        public int Id { get; private set; }

        public bool Ativo => true;

        public PisCofins PisEntrada { get; }
        public PisCofins PisSaida { get; }
        public PisCofins CofinsEntrada { get; }
        public PisCofins CofinsSaida { get; }

        public void SetarId(int id)
        {
            Id = id;
        }
    }
}
