/*
 * One kit item line: a Kit string, an item Codigo and a quantity.
 */
namespace TalriBex.ServiceAdmG4.Objects.Kit
{
    public class IteKits
    {
        public string Kit { get; set; }

        public string Codigo { get; set; }

        public double Quantidade { get; set; }
    }
}
