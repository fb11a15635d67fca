/*
 * Wraps one serial code; the implicit conversion lets a plain string stand wherever an item is
 * expected, as QuantidadeSerial uses it.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Quantidades.Itens
{
    public class ItemQuantidadeSerial
    {
        public ItemQuantidadeSerial(string codigo)
        {
            Codigo = codigo;
        }

        public string Codigo { get; private set; }

        public static implicit operator ItemQuantidadeSerial(string codigo)
        {
            return new ItemQuantidadeSerial(codigo);
        }
    }
}
