/*
 * Holds a cost centre's code, name and description as plain settable strings.
 */
namespace TalriBex.ServiceAdmG4.Objects.CentroCustos
{
    public class CenCusto
    {
        public string Codigo { get; set; }

        public string Nome { get; set; }

        public string Descricao { get; set; }
    }
}
