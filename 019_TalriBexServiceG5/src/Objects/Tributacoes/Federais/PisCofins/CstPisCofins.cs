/*
 * Holds a CstPisCofins row: key, numeric Codigo, Descricao and a MovimentoCst value in
 * TipoMovimento.
 */
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins
{
    public class CstPisCofins
    {
        public int Id { get; set; }
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public MovimentoCst TipoMovimento { get; set; }
    }
}
