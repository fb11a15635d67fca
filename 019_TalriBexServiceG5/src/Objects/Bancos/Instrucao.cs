/*
 * Holds an integer Id and Codigo; ContaAgencia references it twice.
 */
namespace TalriBex.ServiceG5.Objects.Bancos
{
    public class Instrucao
    {
        public int Id { get; set; }
        public int Codigo { get; set; }
    }
}
