/*
 * Holds an Mfe record: an id and its NumeroFabricacao string.
 */
namespace TalriBex.ServiceG5.Objects.Mfes
{
    public class Mfe
    {
        public int Id { get; set; }
        public string NumeroFabricacao { get; set; }
    }
}
