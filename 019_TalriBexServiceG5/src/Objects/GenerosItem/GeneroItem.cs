/*
 * Data record: Ativo, DataInclusao, integer Id and Codigo, and a Descricao string.
 */
using System;

namespace TalriBex.ServiceG5.Objects.GenerosItem
{
    public class GeneroItem
    {
        public bool Ativo { get; set; }
        public DateTime DataInclusao { get; set; }
        public int Id { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
    }
}
