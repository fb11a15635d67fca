/*
 * Data record with an Id and a fabrication number string.
 */
using TalriBex.ServiceG5.Objects.Sats;

namespace TalriBex.ServiceG5.Objects.Sats
{
    public class Sat
    {
        public int Id { get; set; }

        public string NumeroFabricacao { get; set; }
    }
}
