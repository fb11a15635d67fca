/*
 * Pairs an integer Id with a string Codigo as plain settable data.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class Cest
    {
        public int Id { get; set; }
        public string Codigo { get; set; }
    }
}
