/*
 * Pump record with a number, serial, model, measuring type and active flag. It owns its Lacre
 * seals and BombaBicos nozzle links and is tied to a tank and a person by ids. Both lists stay
 * null until they are assigned.
 */
using TalriBex.ServiceG5.Types;
using TalriBex.ServiceG5.Objects.TanquesBombas;
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Objects.TanquesBombas
{
    public class Bomba
    {
        public int Id { get; set; }

        public bool Ativo { get; set; }

        public int Numero { get; set; }

        public string NumeroSerie { get; set; }

        public string Modelo { get; set; }

        public TipoDeMedicaoCombustivel TipoDeMedicaoCombustivel { get; set; }

        public IList<Lacre> Lacres { get; set; }

        public IList<BombaBicos> Bicos { get; set; }

        public int PessoaId { get; set; }

        public int TanqueId { get; set; }
    }
}
