/*
 * Holds PIS and COFINS settings for entry and exit as one record, built by TributacaoFederalLista
 * from a single stock row. Id stays 0 until SetarId is called, and Ativo is always true.
 */
namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class TributacaoPisCofins {
        public TributacaoPisCofins(PisCofins pisEntrada, PisCofins pisSaida, PisCofins cofinsEntrada, PisCofins cofinsSaida) {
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

        public void SetarId(int id) {
            Id = id;
        }
    }
}
