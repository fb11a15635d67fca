/*
 * Holds Placa, Antt and Uf, each set once. The constructor takes them in the order uf, antt,
 * placa, so callers must match that order.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    public class VeiculoHistorico
    {
        public VeiculoHistorico(string uf, string antt, string placa)
        {
            Uf = uf;
            Antt = antt;
            Placa = placa;
        }

        public string Placa { get; }
        public string Antt { get; }
        public string Uf { get; }
    }
}
