/*
 * Holds a NaturezaReceita record: key Id and a separate numeric Codigo.
 */
namespace TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins
{
    public class NaturezaReceita
    {
        public int Id { get; set; }
        public int Codigo { get; set; }
    }
}
