/*
 * Tank record with a number, description, nominal capacity, active flag and its Bombas. Every
 * member is virtual, so a subclass can override them.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceG5.Objects.TanquesBombas
{
    public class Tanque
    {
        public virtual int Id { get; set; }

        public virtual bool Ativo { get; set; }

        public virtual int Numero { get; set; }

        public virtual string Descricao { get; set; }

        public virtual IList<Bomba> Bombas { get; set; }

        public virtual decimal CapacidadeNominal { get; set; }
    }
}
