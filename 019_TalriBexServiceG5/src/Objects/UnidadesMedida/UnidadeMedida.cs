/*
 * Holds a UnidadeMedida: key, Ativo flag, DataInclusao timestamp, Descricao and Sigla.
 */
using System;

namespace TalriBex.ServiceG5.Objects.UnidadesMedida
{
    public class UnidadeMedida
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public DateTime DataInclusao { get; set; }
        public string Descricao { get; set; }
        public string Sigla { get; set; }
    }
}
