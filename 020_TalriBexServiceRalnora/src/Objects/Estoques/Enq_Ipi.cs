/*
 * Pairs an integer Id with a string Codigo as plain settable data.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class Enq_Ipi
    {
        public int Id { get; set; }
        public string Codigo { get; set; }
    }
}
