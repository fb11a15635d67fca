/*
 * Data-less carrier role marker with its null object, plus a vehicle record of plate, ANTT
 * registration and state, each passed through ToStringEmpty.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Transportadora
    {
        public Transportadora()
        {
        }
    }

    public class TransportadoraNull : Transportadora
    {
        public TransportadoraNull()
        {
        }
    }

    /// <summary>
    /// No member here links this type to Transportadora.
    /// </summary>
    public class Veiculo
    {
        public string Placa { get; }
        public string Antt { get; }
        public string Uf { get; }

        public Veiculo(string placa, string antt, string uf)
        {
            Placa = placa.ToStringEmpty();
            Antt = antt.ToStringEmpty();
            Uf = uf.ToStringEmpty();
        }
    }
}
