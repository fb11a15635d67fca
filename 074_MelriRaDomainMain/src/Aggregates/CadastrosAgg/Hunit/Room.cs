/*
 * Describes one booked room, covering its identifiers, status, stay dates, occupancy, value,
 * remark, add-ons, daily rates, meal plan and guest, assembled through a fluent chain. Criar
 * returns an instance whose strings, collections and Guest are null and whose numbers are 0. Each
 * Com method writes one property on the object it is called on, then calls Build, which copies all
 * fifteen properties into a new Room through the private constructor. The collections and the
 * Guest are passed by reference, so every copy shares them.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit
{
    public class Room
    {
        /// <summary>
        /// Construtor
        /// </summary>
        private Room()
        {
        }

        /// <summary>
        /// Construtor 
        /// </summary>
        private Room(string id, string roomLocatorId, string roomTypeId, string status, string arrivalDate, string departureDate, int adults, int children, IEnumerable<AgeChildren> ageChildren, string totalValue, string remark, IEnumerable<Addons> addons, IEnumerable<DailyRates> dailyRates, int mealPlan, Guest guest)
        {
            // The parameter id is stored under IdHunit, and Build passes IdHunit back into this
            // position, so both names carry the same value.
            IdHunit = id;
            RoomLocatorId = roomLocatorId;
            RoomTypeId = roomTypeId;
            Status = status;
            ArrivalDate = arrivalDate;
            DepartureDate = departureDate;
            Adults = adults;
            Children = children;
            AgeChildren = ageChildren;
            TotalValue = totalValue;
            Remark = remark;
            Addons = addons;
            DailyRates = dailyRates;
            MealPlan = mealPlan;
            Guest = guest;
        }

        public virtual string IdHunit { get; set; }
        public virtual string RoomLocatorId { get; set; }
        public virtual string RoomTypeId { get; set; }
       
        public virtual string Status { get; set; }
        /// <summary>
        /// Arrival and departure dates are kept as the strings supplied, with no parsing and no
        /// check that one precedes the other.
        /// </summary>
        public virtual string ArrivalDate { get; set; }
        public virtual string DepartureDate { get; set; }
        public virtual int Adults { get; set; }
        /// <summary>
        /// Children is set independently of AgeChildren, and nothing here ties this count to the
        /// number of ages in that sequence.
        /// </summary>
        public virtual int Children { get; set; }
        public virtual IEnumerable<AgeChildren> AgeChildren { get; set; }
        public virtual string TotalValue { get; set; }
        public virtual string Remark { get; set; }
        public virtual IEnumerable<Addons> Addons { get; set; }
        public virtual IEnumerable<DailyRates> DailyRates { get; set; }
        

        public virtual int MealPlan { get; set; }


        public virtual Guest Guest { get; set; }


        /// <summary>
        /// Build must list every property in constructor order, because a property left out here
        /// would fall back to its default on the copy returned by every Com call.
        /// </summary>
        protected virtual Room Build()
        {
            return new Room(IdHunit, RoomLocatorId, RoomTypeId, Status, ArrivalDate, DepartureDate, Adults, Children, AgeChildren, TotalValue, Remark, Addons, DailyRates, MealPlan, Guest);
        }

        /// <summary>
        /// Método utilizado para a criação de um objeto Room.
        /// </summary>
        public static Room Criar()
        {
            return new Room();
        }

        public virtual Room ComIdHunit(string id)
        {
            IdHunit = id;
            return Build();
        }

        public virtual Room ComRoomLocatorId(string roomLocatorId)
        {
            RoomLocatorId = roomLocatorId;
            return Build();
        }
        
        public virtual Room ComRoomTypeId(string roomTypeId)
        {
            RoomTypeId = roomTypeId;
            return Build();
        }
        public virtual Room ComStatus(string status)
        {
            Status = status;
            return Build();
        }
        public virtual Room ComArrivalDate(string arrivalDate)
        {
            ArrivalDate = arrivalDate;
            return Build();
        }
        public virtual Room ComDepartureDate(string departureDate)
        {
            DepartureDate = departureDate;
            return Build();
        }
        /// <summary>
        /// Example: with r = Room.Criar(), r.ComAdults(2).ComChildren(1) leaves r with Adults 2 and
        /// Children 0, while the final returned Room has Adults 2 and Children 1, because
        /// ComChildren acts on the copy made by ComAdults.
        /// </summary>
        public virtual Room ComAdults(int adults)
        {
            Adults = adults;
            return Build();
        }
        public virtual Room ComChildren(int children)
        {
            Children = children;
            return Build();
        }
        public virtual Room ComAgeChildren(IEnumerable<AgeChildren> ageChildren)
        {
            AgeChildren = ageChildren;
            return Build();
        }
        public virtual Room ComTotalValue(string totalValue)
        {
            TotalValue = totalValue;
            return Build();
        }
        public virtual Room ComRemark(string remark)
        {
            Remark = remark;
            return Build();
        }
        public virtual Room ComAddons(IEnumerable<Addons> addons)
        {
            Addons = addons;
            return Build();
        }
        public virtual Room ComDailyRates(IEnumerable<DailyRates> dailyRates)
        {
            DailyRates = dailyRates;
            return Build();
        }
        public virtual Room ComMealPlan(int mealPlan)
        {
            MealPlan = mealPlan;
            return Build();
        }
        public virtual Room ComGuest(Guest guest)
        {
            Guest = guest;
            return Build();
        }
    }
}
