/*
 * Holds a Marca record with its id, Descricao, inclusion timestamp and Ativo flag.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Marcas
{
    public class Marca
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
        public DateTime DataInclusao { get; set; }
        public bool Ativo { get; set; }
    }
}
