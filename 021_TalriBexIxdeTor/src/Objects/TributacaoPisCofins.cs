/*
 * Groups one stock item's PIS and COFINS settings, each with an entrada and a saida value; Id
 * stays 0 until SetarId sets it, and Ativo always reports true.
 */
namespace TalriBex.IxdeTor.Objects
{
    public class TributacaoPisCofins
    {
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

        public TributacaoPisCofins(PisCofins pisEntrada, PisCofins pisSaida, PisCofins cofinsEntrada, PisCofins cofinsSaida)
        {
            PisEntrada = pisEntrada;
            PisSaida = pisSaida;
            CofinsEntrada = cofinsEntrada;
            CofinsSaida = cofinsSaida;
        }
    }
}
