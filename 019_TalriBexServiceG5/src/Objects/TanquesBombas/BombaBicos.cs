/*
 * Join row that pairs one nozzle id with the id of the pump that owns it.
 */
using TalriBex.ServiceG5.Objects.TanquesBombas;

namespace TalriBex.ServiceG5.Objects.TanquesBombas
{
    public class BombaBicos
    {
        public int Id { get; set; }

        public int BicoId { get; set; }

        public int BombaId { get; set; }
    }
}
