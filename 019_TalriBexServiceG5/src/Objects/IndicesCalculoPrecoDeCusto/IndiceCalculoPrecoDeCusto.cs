/*
 * Holds a named cost-price index whose IndiceCalculo value is stored as an integer.
 */
namespace TalriBex.ServiceG5.Objects.IndicesCalculoPrecoDeCusto
{
    public class IndiceCalculoPrecoDeCusto
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
        public int IndiceCalculo { get; set; }
    }   
}
