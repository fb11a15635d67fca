using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Products
{
    /// <summary>
    /// One page of a list the API answers in pages: its elements (also read as Collection,
    /// contents and Content), the page number, the page size and the total count. A page is also
    /// the sequence of its elements, and is read and written as a JSON object.
    /// </summary>
    [JsonObject]
    public class Page<T> : IEnumerable<T>
    {
        public List<T> elements { get; set; } = new List<T>();

        public int page { get; set; }

        public int size { get; set; }

        public int count { get; set; }

        [JsonIgnore]
        public List<T> Collection { get => elements; set => elements = value; }

        [JsonIgnore]
        public List<T> contents { get => elements; set => elements = value; }

        [JsonIgnore]
        public List<T> Content { get => elements; set => elements = value; }

        public IEnumerator<T> GetEnumerator()
        {
            return (elements ?? new List<T>()).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
