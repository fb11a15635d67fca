/*
 * Immutable triple of Modelo, Serie and a long UltimoNumero, all set once by the constructor.
 */
namespace TalriBex.ServiceRalnora.Objects.Movimentacoes
{
    public class Numeracao
    {
        public Numeracao(string modelo, string serie, long ultimoNumero)
        {
            Modelo = modelo;
            Serie = serie;
            UltimoNumero = ultimoNumero;
        }

        public string Modelo { get; }
        public string Serie { get; }
        public long UltimoNumero { get; }
    }
}
