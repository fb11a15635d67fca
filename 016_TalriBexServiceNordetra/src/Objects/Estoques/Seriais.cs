/*
 * Wraps one serial number string attached to a stock item.
 */
namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class Seriais
    {
        public Seriais(string codigo)
        {
            Codigo = codigo;
        }

        public string Codigo { get; }
    }
}
