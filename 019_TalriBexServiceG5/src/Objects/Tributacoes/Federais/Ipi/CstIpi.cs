/*
 * Holds a CstIpi row: key, numeric Codigo, Descricao and a MovimentoCst value in TipoMovimento.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi
{
    public class CstIpi
    {
        public int Id { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public MovimentoCst TipoMovimento { get; set; }
    }
}
