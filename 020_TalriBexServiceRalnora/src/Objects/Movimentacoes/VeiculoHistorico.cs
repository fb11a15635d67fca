/*
 * Immutable vehicle record of Placa, Antt and Uf, though the constructor takes them in Uf, Antt,
 * Placa order.
 */
namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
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
