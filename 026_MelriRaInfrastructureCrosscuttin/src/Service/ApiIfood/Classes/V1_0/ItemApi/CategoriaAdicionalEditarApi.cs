using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi
{
    /// <summary>
    /// The category extra items go to when a batch is edited: position and the tags to give them.
    /// </summary>
    public class CategoriaAdicionalEditarApi
    {
        public string index { get; set; }

        public List<string> tagIds { get; set; }
    }
}
