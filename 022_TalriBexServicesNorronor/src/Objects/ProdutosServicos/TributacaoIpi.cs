/*
 * Holds IPI entry and exit settings as one record. Id stays 0 until SetarId is called, and Ativo
 * is always true.
 */
namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class TributacaoIpi {
        public TributacaoIpi(Ipi ipiEntrada, Ipi ipiSaida) {
            IpiEntrada = ipiEntrada;
            IpiSaida = ipiSaida;
        }

        public int Id { get; private set; }
        public bool Ativo => true;
        public Ipi IpiEntrada { get; }
        public Ipi IpiSaida { get; }

        public void SetarId(int id) {
            Id = id;
        }
    }
}
