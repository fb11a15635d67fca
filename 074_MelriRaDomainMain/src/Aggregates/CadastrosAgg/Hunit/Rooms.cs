/*
 * Wraps a sequence of Room items with the same copy builder as the reservation: Criar gives an
 * empty wrapper, and ComRoom sets the sequence and returns a new wrapper holding the same sequence
 * reference.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    public class Rooms
    {
        private IEnumerable<Room> _room;

        private Rooms()
        {
        }

        private Rooms(IEnumerable<Room> room)
        {
            Room = room;
        }

        public virtual IEnumerable<Room> Room { get => _room; set => _room = value; }

        protected virtual Rooms Build()
        {
            return new Rooms(Room);
        }

        public static Rooms Criar()
        {
            return new Rooms();
        }

        public virtual Rooms ComRoom(IEnumerable<Room> room)
        {
            Room = room;
            return Build();
        }
    }
}
