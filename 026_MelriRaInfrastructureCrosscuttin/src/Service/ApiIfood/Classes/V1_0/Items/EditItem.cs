using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Shifts;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Items
{
    /// <summary>
    /// The fields of an item to change: status, category and the times it is offered.
    /// </summary>
    public class EditItem
    {
        public string id { get; set; }

        public string status { get; set; }

        public string categoryId { get; set; }

        public List<Shift> shifts { get; set; }

        public EditItem ComShifts(List<Shift> valor)
        {
            shifts = valor;
            return this;
        }
    }
}
